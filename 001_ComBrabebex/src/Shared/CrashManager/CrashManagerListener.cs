/*
 * Crash-reporting callback hooks, each a no-op that returns false or null by default; subclasses
 * override the ones they need to change handling or to supply contact, description and user id.
 */
namespace Com.Brabebex.Shared.CrashManager {
	public class CrashManagerListener {
		public virtual bool ignoreDefaultHandler () {
			return false;
		}
		
		public virtual bool onCrashesFound () {
			return false;
		}
		
		public virtual void onCrashesSent () {
		}
		
		public virtual void onCrashesNotSent () {
		}
		
		public virtual void onUserDeniedCrashes () {
		}
		
		public virtual string getContact () {
			return null;
		}
		
		public virtual string getDescription () {
			return null;
		}
		
		public virtual string getUserID () {
			return null;
		}
	}
}
