// Runs each job of the data-sharing client against the service at the given address and prints
// what comes back.
//   CustomerApiClient <url> [customer-guid]
using System;
using System.Linq;
using System.Text;
using System.Threading;
using System.Web.Services.Protocols;
using DataSharingCustomerAPI;

namespace CustomerApiClient
{
  public static class Program
  {
    /// <summary>
    /// Prints "-" for a null array, otherwise the first eight characters of each GUID's default
    /// string form, joined by commas. For example, 11111111-1111-1111-1111-111111111111 prints as
    /// 11111111.
    /// </summary>
    static string Ids(Guid[] ids) => ids == null ? "-" : string.Join(", ", ids.Select(id => id.ToString().Substring(0, 8)));

    public static int Main(string[] args)
    {
      // The exit codes are 2 for a usage error, 1 for an unknown customer and 0 once every step
      // has run.
      if (args.Length < 1)
      {
        Console.Error.WriteLine("usage: CustomerApiClient <url> [customer-guid]");
        return 2;
      }
      // Setting Url points every call made through this proxy at the address given on the command
      // line.
      var api = new CustomerAPI { Url = args[0] };
      // Guid.Parse throws on a malformed second argument. Without one, a fixed all-ones customer
      // GUID is used.
      var customer = args.Length > 1 ? Guid.Parse(args[1]) : new Guid("11111111-1111-1111-1111-111111111111");
      // The check comes before any write, so an unknown customer leaves the service untouched.
      if (!api.IsKnownCustomer(customer))
      {
        Console.WriteLine("Client inconnu : " + customer);
        return 1;
      }
      // The lock state is read while locked and then released, so the customer is left unlocked
      // for the steps that follow.
      api.LockCustomer(customer, true);
      Console.WriteLine("Verrouillé : " + api.IsCustomerLocked(customer));
      api.LockCustomer(customer, false);
      Console.WriteLine("Adresse authentifiée : " + api.AuthenticateCustomerUrl("https://payroll.example/Portail", customer));
      api.LogConnection(customer, DateTime.Now.AddHours(-1), DateTime.Now);
      var notification = api.GetCustomerNotification(customer, null);
      // The notification can be null, and the null-conditional reads then print empty text instead
      // of throwing.
      Console.WriteLine("Notification : " + notification?.Date + " " + notification?.Message);

      api.SetCustomerNote(customer, "Dossier à clôturer");
      api.SetLastUploadStamp(customer, "2020-02-29T18:00");
      Console.WriteLine("Note : " + api.GetCustomerNote(customer) + " | dernier envoi : " + api.GetLastUploadStamp(customer));

      var brut = new VariableDescriptionData { Id = Guid.NewGuid(), Code = "BRUT", Label = "Salaire brut" };
      var net = new VariableDescriptionData { Id = Guid.NewGuid(), Code = "NET", Label = "Net à payer" };
      api.DeclareVariableDescription(customer, brut);
      api.DeclareVariableDescription(customer, net);
      // The sort lists NET before BRUT, the reverse of the declaration order, so the printed order
      // shows which order the service reports.
      api.SortVariables(customer, new[] { net.Id, brut.Id });
      api.SetSelectedVariablesDescriptions(customer, new[] { brut.Id });
      // Each sorted ID costs one more GetVariableDescription call to turn it into its Code.
      Console.WriteLine("Variables : " + string.Join(", ", api.GetSortedVariablesDescriptionsIDs(customer).Select(id => api.GetVariableDescription(customer, id).Code)) + " | choisies : " + Ids(api.GetSelectedVariablesDescriptionsIDs(customer)));

      var employee = new EmployeeData { Id = Guid.NewGuid(), FirstName = "Jeanne", LastName = "Lefèvre" };
      api.DeclareEmployee(customer, employee);
      api.SetEmployeePicture(customer, employee.Id, new byte[] { 0x89, 0x50, 0x4E, 0x47 });
      var read = api.GetEmployee(customer, employee.Id);
      Console.WriteLine("Salariés : " + Ids(api.GetEmployeesIDs(customer)) + " | " + read.FirstName + " " + read.LastName);

      // Taken one second before now, so the pay check declared next is later than this time when
      // the two queries below filter by it.
      var before = DateTime.Now.AddSeconds(-1);
      var paySlip = new PayCheckData { Id = Guid.NewGuid(), Employee = employee.Id, Period = new DateTime(2020, 2, 1) };
      api.DeclarePayCheck(customer, paySlip);
      api.SetOpenedPayChecks(customer, new[] { paySlip.Id });
      // BRUT is set through the batch call and NET through the single-value call, so both paths
      // feed the values listed below.
      api.SetPayCheckExpertValues(customer, paySlip.Id, new[] { new PayCheckVariableValueData { Variable = brut.Id, Value = 2150.50m } });
      api.SetPayCheckExpertValue(customer, paySlip.Id, net.Id, 1683.27m);
      var slip = api.GetPayCheck(customer, paySlip.Id);
      Console.WriteLine($"Bulletin {slip.Period:MM/yyyy} modifié {slip.Modified} | depuis {before:T} : {Ids(api.GetPayChecksIDs(customer, before))}");
      Console.WriteLine("Valeurs : " + string.Join(", ", api.GetPayCheckValues(customer, paySlip.Id).Values.Select(v => api.GetVariableDescription(customer, v.Variable).Code + "=" + v.Value)));
      var value = api.GetPayCheckValue(customer, paySlip.Id, net.Id);
      // Found says whether the service had a value for that variable; Value is printed either way.
      Console.WriteLine("NET : " + value.Found + " " + value.Value);

      // Only employees and pay checks are requested by the flags; Ids prints "-" for any list that
      // comes back null.
      var lists = api.GetCustomerLists(customer, SelectList.Employees | SelectList.PayChecks, before);
      Console.WriteLine("Listes : variables " + Ids(lists.Variables) + " | salariés " + Ids(lists.Employees) + " | bulletins " + Ids(lists.PayChecks));

      var pdf = Encoding.UTF8.GetBytes("%PDF-1.4");
      // The last argument chooses what happens to an existing document of the same code: Replace
      // for the contract and pay check documents, Keep for the employee's RIB.
      api.StoreCustomerSmallDocument(customer, "CONTRAT", "contrat.pdf", pdf, "Contrat de service", "application/pdf", OverwriteRule.Replace);
      api.StoreEmployeeSmallDocument(customer, employee.Id, "RIB", "rib.pdf", pdf, "RIB", "application/pdf", OverwriteRule.Keep);
      api.StorePayCheckSmallDocument(customer, paySlip.Id, "BULLETIN", "bulletin.pdf", pdf, "Bulletin de février", "application/pdf", OverwriteRule.Replace);
      Console.WriteLine("Documents envoyés");

      var done = new ManualResetEvent(false);
      // The handler is attached before the Async call so completion cannot be missed. Set releases
      // the wait below.
      api.GetCustomerNoteCompleted += (sender, e) => { Console.WriteLine("Note (asynchrone) : " + e.Result); done.Set(); };
      api.GetCustomerNoteAsync(customer);
      // Gives up after ten seconds, so the program goes on even if the completion handler never
      // runs.
      done.WaitOne(10000);
      api.DeletePayCheck(customer, paySlip.Id);
      try
      {
        // Reading the deleted pay check is expected to fail with a SOAP fault. Only SoapException
        // is caught, so any other error ends the program.
        api.GetPayCheck(customer, paySlip.Id);
      }
      catch (SoapException e)
      {
        Console.WriteLine("Bulletin supprimé : " + e.Message);
      }
      return 0;
    }
  }
}
