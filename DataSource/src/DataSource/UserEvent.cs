/*
 * A hub of parameterless and single-argument events for changes to user data. Each Notify method
 * fires its event only when something is subscribed, so notifying with no listeners does nothing.
 */
using System;
using DataSource;
using DataSource.Items;


namespace DataSource {
	public class UserEvent {
		public event Action onSelectRole;
		public event Action onChanged;
		public event Action onItemChanged;
		public event Action<SceneItem> onSceneItemUpgrade;
		public event Action<ItemPair> onItemConsumed;
		public event Action onLvUp;
		public event Action<string> onTreasureUnlock;
		public event Action<string> onRoleUnlock;

		/// <summary>
		/// Takes the event's current delegate as an argument, so the null check and the call both
		/// act on that same captured set of handlers.
		/// </summary>
		private void Raise(Action func) {
			if (func != null) {
				func();
			}
		}

		public void NotifySelectRole() {
			Raise(onSelectRole);
		}

		public void NotifyItemChanged() {
			Raise(onItemChanged);
		}

		public void NotifyUserChanged() {
			Raise(onChanged);
		}

		public void NotifySceneItemUpgrade(SceneItem sceneItem) {
			if (onSceneItemUpgrade != null) {
				onSceneItemUpgrade(sceneItem);
			}
		}

		public void NotifyItemConsumed(ItemPair itemPair) {
			if (onItemConsumed != null) {
				onItemConsumed(itemPair);
			}
		}

		public void NotifyLvUp() {
			if (onLvUp != null) {
				onLvUp();
			}
		}

		public void NotifyTreasureUnlock(string strPid) {
			if (onTreasureUnlock != null) {
				onTreasureUnlock(strPid);
			}
		}

		public void NotifyRoleUnlock(string strRoleId) {
			if (onRoleUnlock != null) {
				onRoleUnlock(strRoleId);
			}
		}
	}
}
