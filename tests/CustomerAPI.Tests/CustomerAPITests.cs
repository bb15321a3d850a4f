/*
 * Tests the CustomerAPI SOAP client against a local CustomerAPIService.Server, which knows one
 * customer GUID. xUnit builds a new instance for each test, so every test starts its own server on
 * a free port and stops it in Dispose. Helpers declare a variable, an employee or a pay check
 * before use, because later calls on unknown ids raise SoapException. The tests cover locking,
 * sign-on URLs, connection notifications, notes, variable order and selection, employees, pay
 * checks and their values, filtered lists, document storage and the asynchronous methods.
 */
using System;
using System.Linq;
using System.Threading;
using System.Web.Services.Protocols;
using DataSharingCustomerAPI;
using Xunit;

namespace CustomerAPITests
{
  public class CustomerAPITests : IDisposable
  {
    /// <summary>
    /// The id is static, so each server registers the same customer. Any fresh Guid.NewGuid() then
    /// stands for an unknown customer.
    /// </summary>
    static readonly Guid Customer = Guid.NewGuid();
    readonly CustomerAPIService.Server server;
    readonly CustomerAPI api;

    public CustomerAPITests()
    {
      var port = FreePort.Get();
      server = new CustomerAPIService.Server(port, new[] { Customer });
      server.Start();
      // Setting Url sends every call to the local server.
      api = new CustomerAPI { Url = server.Url };
    }

    public void Dispose() => server.Stop();

    EmployeeData Employee()
    {
      // The id is chosen on the client side, so callers use the returned object's Id afterwards.
      var employee = new EmployeeData { Id = Guid.NewGuid(), FirstName = "Jeanne", LastName = "Lefèvre" };
      api.DeclareEmployee(Customer, employee);
      return employee;
    }

    PayCheckData PayCheck(Guid employee)
    {
      // The employee must already be declared. A pay check for a random employee raises
      // SoapException, as the pay-slip test checks.
      var paySlip = new PayCheckData { Id = Guid.NewGuid(), Employee = employee, Period = new DateTime(2020, 2, 1) };
      api.DeclarePayCheck(Customer, paySlip);
      return paySlip;
    }

    Guid Variable(string code)
    {
      var variable = new VariableDescriptionData { Id = Guid.NewGuid(), Code = code, Label = code };
      api.DeclareVariableDescription(Customer, variable);
      return variable.Id;
    }

    [Fact]
    public void CustomerAccessLocksAuthenticatesAndNotifiesTheLastConnection()
    {
      Assert.True(api.IsKnownCustomer(Customer));
      Assert.False(api.IsKnownCustomer(Guid.NewGuid()));
      api.LockCustomer(Customer, true);
      Assert.True(api.IsCustomerLocked(Customer));
      api.LockCustomer(Customer, false);
      Assert.False(api.IsCustomerLocked(Customer));
      // The ticket is different on each call, so only the prefix up to the ticket parameter is
      // compared.
      Assert.StartsWith("https://payroll.example/Portail?customer=" + Customer + "&ticket=", api.AuthenticateCustomerUrl("https://payroll.example/Portail", Customer));

      // With no connection logged yet, there is nothing to notify.
      Assert.Null(api.GetCustomerNotification(Customer, null));
      var start = new DateTime(2020, 3, 2, 9, 0, 0, DateTimeKind.Local);
      api.LogConnection(Customer, start, start.AddHours(2));
      api.LogConnection(Customer, start.AddDays(1), start.AddDays(1).AddHours(1));
      // With no limit, the latest connection start is returned. A limit 12 h after the first start
      // gives the first one. A limit equal to the first start gives null, so only starts strictly
      // before the limit count.
      Assert.Equal(start.AddDays(1), api.GetCustomerNotification(Customer, null).Date.ToLocalTime());
      Assert.Equal(start, api.GetCustomerNotification(Customer, start.AddHours(12)).Date.ToLocalTime());
      Assert.Null(api.GetCustomerNotification(Customer, start));
    }

    [Fact]
    public void NotesAndUploadStampsAreKept()
    {
      Assert.Null(api.GetCustomerNote(Customer));
      api.SetCustomerNote(Customer, "Dossier à clôturer");
      api.SetLastUploadStamp(Customer, "2020-02-29T18:00");
      Assert.Equal("Dossier à clôturer", api.GetCustomerNote(Customer));
      Assert.Equal("2020-02-29T18:00", api.GetLastUploadStamp(Customer));
    }

    [Fact]
    public void VariablesAreDescribedSortedAndSelected()
    {
      var brut = Variable("BRUT");
      var net = Variable("NET");
      var cp = Variable("CP");
      Assert.Equal("NET", api.GetVariableDescription(Customer, net).Code);
      // Ids come back in declaration order at first. SortVariables puts the given ids first in the
      // given order and keeps the others after them, so cp and brut are followed by net.
      Assert.Equal(new[] { brut, net, cp }, api.GetSortedVariablesDescriptionsIDs(Customer));
      api.SortVariables(Customer, new[] { cp, brut });
      Assert.Equal(new[] { cp, brut, net }, api.GetSortedVariablesDescriptionsIDs(Customer));
      api.SetSelectedVariablesDescriptions(Customer, new[] { net, cp });
      Assert.Equal(new[] { net, cp }, api.GetSelectedVariablesDescriptionsIDs(Customer));
      // Selecting an id that was never declared raises SoapException.
      Assert.Throws<SoapException>(() => api.SetSelectedVariablesDescriptions(Customer, new[] { Guid.NewGuid() }));
    }

    [Fact]
    public void EmployeesAreDeclaredReadListedAndPictured()
    {
      var employee = Employee();
      var read = api.GetEmployee(Customer, employee.Id);
      Assert.Equal(employee.Id, read.Id);
      Assert.Equal("Lefèvre", read.LastName);
      Assert.Equal(new[] { employee.Id }, api.GetEmployeesIDs(Customer));
      api.SetEmployeePicture(Customer, employee.Id, new byte[] { 1, 2, 3 });
      // The fault message names the cause at its start, which the test checks.
      Assert.StartsWith("Unknown employee", Assert.Throws<SoapException>(() => api.SetEmployeePicture(Customer, Guid.NewGuid(), new byte[] { 1 })).Message);
    }

    [Fact]
    public void PaySlipsCarryTheirValuesAndAreListedSinceTheirLastChange()
    {
      var brut = Variable("BRUT");
      var net = Variable("NET");
      var employee = Employee().Id;
      var old = PayCheck(employee);
      // The 50 ms pause puts since strictly between the two creations. GetPayChecksIDs(since) then
      // returns only the later check, while null returns both.
      Thread.Sleep(50);
      var since = DateTime.Now;
      var paySlip = PayCheck(employee);
      Assert.Equal(new[] { paySlip.Id }, api.GetPayChecksIDs(Customer, since));
      Assert.Equal(2, api.GetPayChecksIDs(Customer, null).Length);
      Assert.Equal(employee, api.GetPayCheck(Customer, paySlip.Id).Employee);
      // One second of tolerance absorbs any rounding of the stored modification time.
      Assert.True(api.GetPayCheck(Customer, paySlip.Id).Modified >= since.AddSeconds(-1));

      api.SetPayCheckExpertValues(Customer, old.Id, new[] { new PayCheckVariableValueData { Variable = brut, Value = 2150.50m } });
      api.SetPayCheckExpertValue(Customer, old.Id, net, 1683.27m);
      // Setting values on the old check makes it count as changed after since, so both checks are
      // now listed.
      Assert.Equal(2, api.GetPayChecksIDs(Customer, since).Length);
      // Values come back in the order they were set. Decimal keeps its two decimals, hence
      // "2150.50".
      Assert.Equal(new[] { "2150.50", "1683.27" }, api.GetPayCheckValues(Customer, old.Id).Values.Select(v => v.Value.ToString(System.Globalization.CultureInfo.InvariantCulture)));
      var value = api.GetPayCheckValue(Customer, old.Id, net);
      Assert.True(value.Found);
      Assert.Equal(1683.27m, value.Value);
      // A variable never set on a check reports Found false rather than raising an exception.
      Assert.False(api.GetPayCheckValue(Customer, paySlip.Id, net).Found);

      api.SetOpenedPayChecks(Customer, new[] { old.Id, paySlip.Id });
      api.DeletePayCheck(Customer, old.Id);
      Assert.Equal(new[] { paySlip.Id }, api.GetPayChecksIDs(Customer, null));
      // Once the check is deleted, marking it as opened raises SoapException.
      Assert.Throws<SoapException>(() => api.SetOpenedPayChecks(Customer, new[] { old.Id }));
      Assert.Throws<SoapException>(() => PayCheck(Guid.NewGuid()));
    }

    [Fact]
    public void CustomerListsHoldTheFlaggedListsOnly()
    {
      var brut = Variable("BRUT");
      api.SetSelectedVariablesDescriptions(Customer, new[] { brut });
      var employee = Employee().Id;
      var paySlip = PayCheck(employee);
      // Only the flagged lists are filled, and the others come back null.
      var lists = api.GetCustomerLists(Customer, SelectList.SelectedVariables | SelectList.PayChecks, null);
      Assert.Null(lists.Variables);
      Assert.Null(lists.Employees);
      Assert.Equal(new[] { brut }, lists.SelectedVariables);
      Assert.Equal(new[] { paySlip.Id }, lists.PayChecks);
      lists = api.GetCustomerLists(Customer, SelectList.Variables | SelectList.Employees | SelectList.PayChecks, DateTime.Now.AddMinutes(1));
      Assert.Equal(new[] { brut }, lists.Variables);
      Assert.Equal(new[] { employee }, lists.Employees);
      // With since a minute ahead no check qualifies. The list may be null or empty, hence the ??
      // fallback.
      Assert.Empty(lists.PayChecks ?? new Guid[0]);
    }

    [Fact]
    public void DocumentsAreStoredForKnownOwnersOnly()
    {
      var employee = Employee().Id;
      var paySlip = PayCheck(employee).Id;
      // The same document is stored twice with Replace and twice with Keep. Only success is
      // checked here, not which version is kept.
      api.StoreCustomerSmallDocument(Customer, "CONTRAT", "contrat.pdf", new byte[] { 1 }, "v1", "application/pdf", OverwriteRule.Replace);
      api.StoreCustomerSmallDocument(Customer, "CONTRAT", "contrat.pdf", new byte[] { 2 }, "v2", "application/pdf", OverwriteRule.Replace);
      api.StoreEmployeeSmallDocument(Customer, employee, "RIB", "rib.pdf", new byte[] { 1 }, "v1", "application/pdf", OverwriteRule.Keep);
      api.StoreEmployeeSmallDocument(Customer, employee, "RIB", "rib.pdf", new byte[] { 2 }, "v2", "application/pdf", OverwriteRule.Keep);
      api.StorePayCheckSmallDocument(Customer, paySlip, "BULLETIN", "bulletin.pdf", new byte[] { 3 }, "février", "application/pdf", OverwriteRule.Keep);
      Assert.StartsWith("Unknown employee", Assert.Throws<SoapException>(() => api.StoreEmployeeSmallDocument(Customer, Guid.NewGuid(), "RIB", "rib.pdf", new byte[] { 1 }, "", "application/pdf", OverwriteRule.Keep)).Message);
    }

    [Fact]
    public void AsyncCallsRaiseTheirCompletedEventAndUnknownIdsFault()
    {
      api.SetCustomerNote(Customer, "asynchrone");
      var done = new ManualResetEvent(false);
      GetCustomerNoteCompletedEventArgs note = null;
      // Handlers are attached before the Async call. Completion sets the event, and the test waits
      // up to 10 s for it.
      api.GetCustomerNoteCompleted += (sender, e) => { note = e; done.Set(); };
      api.GetCustomerNoteAsync(Customer, "état");
      Assert.True(done.WaitOne(10000));
      Assert.Equal("asynchrone", note.Result);
      // UserState returns the second argument given to GetCustomerNoteAsync.
      Assert.Equal("état", note.UserState);

      // The event is reset so the second wait cannot succeed on the first completion.
      done.Reset();
      GetEmployeeCompletedEventArgs failed = null;
      api.GetEmployeeCompleted += (sender, e) => { failed = e; done.Set(); };
      api.GetEmployeeAsync(Customer, Guid.NewGuid());
      Assert.True(done.WaitOne(10000));
      Assert.IsType<SoapException>(failed.Error);
      // An AsyncCompletedEventArgs carrying an error throws TargetInvocationException when Result
      // is read.
      Assert.Throws<System.Reflection.TargetInvocationException>(() => failed.Result);

      var fault = Assert.Throws<SoapException>(() => api.GetCustomerNote(Guid.NewGuid()));
      Assert.StartsWith("Unknown customer", fault.Message);
    }
  }
}
