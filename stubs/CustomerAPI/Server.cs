// Stand-in for the data-sharing web service (CustomerAPI.asmx, SOAP 1.1 document/literal) on
// 127.0.0.1: it answers each operation from its request and keeps each known customer's data in
// memory; an unknown customer, variable, employee or pay slip gets a SOAP fault.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading;
using System.Xml;
using System.Xml.Linq;

namespace CustomerAPIService
{
  public class Document
  {
    public string Type, FileName, Description, ContentType;
    public byte[] Data;
  }

  public class CustomerState
  {
    public bool Locked;
    public string Note, UploadStamp;
    public readonly Dictionary<Guid, XElement> Variables = new Dictionary<Guid, XElement>(), Employees = new Dictionary<Guid, XElement>(), PayChecks = new Dictionary<Guid, XElement>();
    public readonly List<Guid> VariableOrder = new List<Guid>(), SelectedVariables = new List<Guid>(), OpenedPayChecks = new List<Guid>();
    public readonly Dictionary<Guid, byte[]> Pictures = new Dictionary<Guid, byte[]>();
    public readonly Dictionary<Guid, Dictionary<Guid, decimal>> ExpertValues = new Dictionary<Guid, Dictionary<Guid, decimal>>();
    /// <summary>Keyed by owner id (the customer's, an employee's or a pay slip's), type and file name.</summary>
    public readonly Dictionary<string, Document> Documents = new Dictionary<string, Document>();
    public readonly List<Tuple<DateTime, DateTime>> Connections = new List<Tuple<DateTime, DateTime>>();
  }

  public class Server
  {
    public const string Path = "/WS/Secured/";
    static readonly XNamespace Xsi = "http://www.w3.org/2001/XMLSchema-instance";
    static readonly XNamespace Ns = "http://payroll.example/CustomerAPI";

    class Fault : Exception
    {
      public Fault(string message) : base(message) { }
    }

    readonly Dictionary<Guid, CustomerState> customers;
    readonly HttpListener listener = new HttpListener();

    public Server(int port, IEnumerable<Guid> knownCustomers)
    {
      customers = knownCustomers.ToDictionary(c => c, c => new CustomerState());
      listener.Prefixes.Add("http://127.0.0.1:" + port + Path);
      Url = "http://127.0.0.1:" + port + Path + "CustomerAPI.asmx";
    }

    public string Url { get; }

    public void Start()
    {
      LoopbackServer.ServeSoap(listener, request =>
      {
        lock (customers)
          return new XElement(Ns + (request.Name.LocalName + "Response"), Handle(request));
      }, (response, e) => LoopbackServer.Fault(response, e is Fault ? "soap:Client" : "soap:Server", e.Message));
    }

    public void Stop() => listener.Close();

    static string Text(XElement parent, string name) => parent.Element(Ns + name)?.Value;

    static Guid Id(XElement parent, string name) => Guid.Parse(Text(parent, name));

    static DateTime? Date(XElement parent, string name)
    {
      var element = parent.Element(Ns + name);
      if (element == null || (string)element.Attribute(Xsi + "nil") == "true")
        return null;
      return XmlConvert.ToDateTime(element.Value, XmlDateTimeSerializationMode.Utc);
    }

    static IEnumerable<Guid> Ids(XElement parent, string name) => parent.Element(Ns + name)?.Elements(Ns + "guid").Select(g => Guid.Parse(g.Value)) ?? Enumerable.Empty<Guid>();

    static XElement Result(XElement request, object content) => content == null ? null : new XElement(Ns + (request.Name.LocalName + "Result"), content);

    static IEnumerable<XElement> Guids(IEnumerable<Guid> ids) => ids.Select(id => new XElement(Ns + "guid", id));

    static T Known<T>(Dictionary<Guid, T> items, Guid id, string what) => items.TryGetValue(id, out var item) ? item : throw new Fault("Unknown " + what + " " + id);

    XElement Handle(XElement request)
    {
      var operation = request.Name.LocalName;
      var id = Id(request, "customer");
      if (operation == "IsKnownCustomer")
        return Result(request, customers.ContainsKey(id));
      var customer = Known(customers, id, "customer");
      switch (operation)
      {
        case "LockCustomer": customer.Locked = XmlConvert.ToBoolean(Text(request, "lck")); return null;
        case "IsCustomerLocked": return Result(request, customer.Locked);
        case "AuthenticateCustomerUrl":
          var url = Text(request, "url");
          return Result(request, url + (url.Contains("?") ? "&" : "?") + "customer=" + id + "&ticket=" + Guid.NewGuid().ToString("N"));
        case "LogConnection": customer.Connections.Add(Tuple.Create(Date(request, "startDate").Value, Date(request, "endDate").Value)); return null;
        case "GetCustomerNotification":
          var before = Date(request, "before") ?? DateTime.MaxValue;
          var last = customer.Connections.Where(c => c.Item1 < before).OrderBy(c => c.Item1).LastOrDefault();
          return last == null ? null : Result(request, new object[] { new XElement(Ns + "Date", XmlConvert.ToString(last.Item1, XmlDateTimeSerializationMode.Utc)), new XElement(Ns + "Message", "Connexion du " + last.Item1.ToLocalTime() + " au " + last.Item2.ToLocalTime()) });
        case "SetLastUploadStamp": customer.UploadStamp = Text(request, "stamp"); return null;
        case "GetLastUploadStamp": return Result(request, customer.UploadStamp);
        case "SetCustomerNote": customer.Note = Text(request, "note"); return null;
        case "GetCustomerNote": return Result(request, customer.Note);
        case "DeclareVariableDescription":
          var variable = request.Element(Ns + "variable");
          var variableId = Id(variable, "Id");
          if (!customer.VariableOrder.Contains(variableId))
            customer.VariableOrder.Add(variableId);
          customer.Variables[variableId] = variable;
          return null;
        case "GetVariableDescription": return Result(request, Known(customer.Variables, Id(request, "variable"), "variable").Elements());
        case "GetSortedVariablesDescriptionsIDs": return Result(request, Guids(customer.VariableOrder));
        case "SortVariables":
          var order = Ids(request, "variables").ToList();
          order.ForEach(v => Known(customer.Variables, v, "variable"));
          var rest = customer.VariableOrder.Except(order).ToList();
          customer.VariableOrder.Clear();
          customer.VariableOrder.AddRange(order.Distinct().Concat(rest));
          return null;
        case "SetSelectedVariablesDescriptions":
          var selected = Ids(request, "variables").ToList();
          selected.ForEach(v => Known(customer.Variables, v, "variable"));
          customer.SelectedVariables.Clear();
          customer.SelectedVariables.AddRange(selected);
          return null;
        case "GetSelectedVariablesDescriptionsIDs": return Result(request, Guids(customer.SelectedVariables));
        case "DeclareEmployee":
          var employee = request.Element(Ns + "employee");
          customer.Employees[Id(employee, "Id")] = employee;
          return null;
        case "GetEmployee": return Result(request, Known(customer.Employees, Id(request, "employee"), "employee").Elements());
        case "GetEmployeesIDs": return Result(request, Guids(customer.Employees.Keys));
        case "SetEmployeePicture":
          customer.Pictures[KnownId(customer.Employees, request, "employee", "employee")] = Convert.FromBase64String(Text(request, "data") ?? "");
          return null;
        case "DeclarePayCheck":
          var paySlip = request.Element(Ns + "paySlip");
          Known(customer.Employees, Id(paySlip, "Employee"), "employee");
          customer.PayChecks[Id(paySlip, "Id")] = paySlip;
          Touch(paySlip);
          return null;
        case "GetPayCheck": return Result(request, Known(customer.PayChecks, Id(request, "paySlip"), "pay slip").Elements());
        case "GetPayChecksIDs": return Result(request, Guids(PayChecksSince(customer, Date(request, "since"))));
        case "DeletePayCheck":
          var deleted = KnownId(customer.PayChecks, request, "paySlip", "pay slip");
          customer.PayChecks.Remove(deleted);
          customer.ExpertValues.Remove(deleted);
          customer.OpenedPayChecks.Remove(deleted);
          return null;
        case "SetOpenedPayChecks":
          var opened = Ids(request, "paySlips").ToList();
          opened.ForEach(p => Known(customer.PayChecks, p, "pay slip"));
          customer.OpenedPayChecks.Clear();
          customer.OpenedPayChecks.AddRange(opened);
          return null;
        case "SetPayCheckExpertValues":
          foreach (var value in request.Element(Ns + "values")?.Elements() ?? Enumerable.Empty<XElement>())
            SetValue(customer, request, Id(value, "Variable"), XmlConvert.ToDecimal(Text(value, "Value")));
          return null;
        case "SetPayCheckExpertValue": SetValue(customer, request, Id(request, "variable"), XmlConvert.ToDecimal(Text(request, "value"))); return null;
        case "GetPayCheckValues":
          return Result(request, new XElement(Ns + "Values", Values(customer, request).Select(v => new XElement(Ns + "PayCheckVariableValueData", new XElement(Ns + "Variable", v.Key), new XElement(Ns + "Value", XmlConvert.ToString(v.Value))))));
        case "GetPayCheckValue":
          var found = Values(customer, request).TryGetValue(Id(request, "variable"), out var one);
          return Result(request, new[] { new XElement(Ns + "Found", found), new XElement(Ns + "Value", XmlConvert.ToString(one)) });
        case "GetCustomerLists":
          var flags = (Text(request, "flags") ?? "").Split(' ');
          var since = Date(request, "since");
          var lists = new[]
          {
            Tuple.Create("Variables", (IEnumerable<Guid>)customer.VariableOrder),
            Tuple.Create("SelectedVariables", (IEnumerable<Guid>)customer.SelectedVariables),
            Tuple.Create("Employees", (IEnumerable<Guid>)customer.Employees.Keys),
            Tuple.Create("PayChecks", PayChecksSince(customer, since)),
          };
          return Result(request, lists.Where(l => flags.Contains(l.Item1)).Select(l => new XElement(Ns + l.Item1, Guids(l.Item2))));
        case "StoreCustomerSmallDocument": return Store(customer, request, id);
        case "StoreEmployeeSmallDocument": return Store(customer, request, KnownId(customer.Employees, request, "employee", "employee"));
        case "StorePayCheckSmallDocument": return Store(customer, request, KnownId(customer.PayChecks, request, "paySlip", "pay slip"));
        default: throw new Fault("Unknown operation " + operation);
      }
    }

    static void Touch(XElement paySlip)
    {
      paySlip.Element(Ns + "Modified")?.Remove();
      paySlip.Add(new XElement(Ns + "Modified", XmlConvert.ToString(DateTime.UtcNow, XmlDateTimeSerializationMode.Utc)));
    }

    static Guid KnownId<T>(Dictionary<Guid, T> items, XElement request, string name, string what)
    {
      var id = Id(request, name);
      Known(items, id, what);
      return id;
    }

    static Dictionary<Guid, decimal> Values(CustomerState customer, XElement request) =>
      customer.ExpertValues.TryGetValue(KnownId(customer.PayChecks, request, "paySlip", "pay slip"), out var values) ? values : new Dictionary<Guid, decimal>();

    static IEnumerable<Guid> PayChecksSince(CustomerState customer, DateTime? since) =>
      customer.PayChecks.Where(p => since == null || XmlConvert.ToDateTime(Text(p.Value, "Modified"), XmlDateTimeSerializationMode.Utc) >= since).Select(p => p.Key).ToList();

    static void SetValue(CustomerState customer, XElement request, Guid variable, decimal value)
    {
      var id = KnownId(customer.PayChecks, request, "paySlip", "pay slip");
      Known(customer.Variables, variable, "variable");
      if (!customer.ExpertValues.ContainsKey(id))
        customer.ExpertValues[id] = new Dictionary<Guid, decimal>();
      customer.ExpertValues[id][variable] = value;
      Touch(customer.PayChecks[id]);
    }

    static XElement Store(CustomerState customer, XElement request, Guid owner)
    {
      var key = owner + "/" + Text(request, "type") + "/" + Text(request, "filename");
      if (Text(request, "rule") == "Keep" && customer.Documents.ContainsKey(key))
        return null;
      customer.Documents[key] = new Document
      {
        Type = Text(request, "type"), FileName = Text(request, "filename"), Description = Text(request, "description"), ContentType = Text(request, "contentType"),
        Data = Convert.FromBase64String(Text(request, "data") ?? ""),
      };
      return null;
    }
  }

  public static class Program
  {
    /// <summary>CustomerAPI [port] [customer-guid ...] (default 8090 and 11111111-1111-1111-1111-111111111111), until Enter or end of input.</summary>
    public static int Main(string[] args)
    {
      var port = args.Length > 0 ? int.Parse(args[0]) : 8090;
      var known = args.Skip(1).Select(Guid.Parse).DefaultIfEmpty(new Guid("11111111-1111-1111-1111-111111111111")).ToList();
      var server = new Server(port, known);
      server.Start();
      Console.WriteLine("CustomerAPI: " + server.Url + " (" + string.Join(", ", known) + ")");
      if (Console.In.ReadLine() == null)
        Thread.Sleep(Timeout.Infinite);
      server.Stop();
      return 0;
    }
  }
}
