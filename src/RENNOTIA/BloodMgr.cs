/*
 * Adds itself as a component through Newer, registers with the module server as its blood manager
 * on load, and offers two test hooks that log a line or send blood-change UI events.
 */
namespace RENNOTIA
{
	public class BloodMgr : IModule 
	{
		public override bool LoadSrv(IModuleServer IModuleSrv)
		{
			ModuleServer mgr = (ModuleServer)IModuleSrv;
			mgr.GBloodMgr = this;
			return true;
		}

		public override void InitializeSrv()
		{

		}


        public static IModule Newer(UnityEngine.GameObject go)
		{
			IModule module  = go.AddComponent<BloodMgr>();
			return module;
		}

        public void functest()
		{
			LogMgr.UnityLog("This is blood func!");  
		}

        public void eventTest(UnityEngine.GameObject go)
		{
			EventToUI.SetArg(UIEventArg.Arg1, 10);
			EventToUI.SetArg(UIEventArg.Arg2, 1.5f);
			EventToUI.SetArg(UIEventArg.Arg3, "diaoxue ceshi");
			EventToUI.SetArg(UIEventArg.Arg4, go);
			EventToUI.SendEvent("EU_BLOODDECREASE");
			
			// Arg3 and Arg4 are set again before the second event, so it carries the object and a
			// string in swapped slots.
			EventToUI.SetArg(UIEventArg.Arg3, go);
			EventToUI.SetArg(UIEventArg.Arg4, "test");
			EventToUI.SendEvent("EU_BLOODINCREASE");
		}
	}
}
