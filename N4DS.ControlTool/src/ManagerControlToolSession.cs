using System.Collections.Generic;

namespace N4DS.ControlTool
{
	/// <summary>
	/// This class manages all the ControlTool sessions
	/// </summary>
	public class ManagerControlToolSession
	{
		public List<ControlToolSession> Handlers { get; private set; }

		public ManagerControlToolSession() 
		{
			this.Handlers = new List<ControlToolSession>();
		}

		public void AddHandler(ControlToolSession handler)
		{
			this.Handlers.Add(handler);
		}
	}
}
