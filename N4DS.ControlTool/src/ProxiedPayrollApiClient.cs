/*
 * A payroll API client whose authenticated web client is sent through the proxy from
 * Tools.SolrotraProxy.Get, which is set once in the constructor.
 */
using Privivan.Cloud.Proxy.Contracts.BudgetInsight.OL;
using Privivan.Cloud.Proxy.OLClient;

namespace N4DS.ControlTool
{

	public class ProxiedPayrollApiClient : PayrollApiClient
	{
		public ProxiedPayrollApiClient(OLCredentials olCredentials, string apiUrl = "https://api.payroll.example")
			: base(olCredentials, apiUrl)
		{
			// configure du proxy
			GetAuthWebClient().Proxy = Tools.SolrotraProxy.Get();
		}
	}

}
