// Stand-in for the ad network's AMEvents start-popup service, not the real product.
namespace AMEvents {

	public static class AMEvents {

		public static bool showStartPopup = true;

		public static event System.Action<string, float> ChangeStatus;
		public static event System.Action EndShowStatus;

		public static bool isShowStartPopup() {
			return showStartPopup;
		}

		public static void SetStatus(string[] states, bool show) {
			foreach(string state in states) {
				if(ChangeStatus != null) ChangeStatus(state, 1f);
			}
			if(EndShowStatus != null) EndShowStatus();
		}

	}

}
