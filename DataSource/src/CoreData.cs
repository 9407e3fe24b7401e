/*
 * CoreData gathers the saved player state into one object. Serialize passes each part through the
 * same ISerializer in a fixed sequence, and DataEquals compares the parts one by one, handing each
 * to that part's own DataEquals. RoleTable wraps the role list so it can be serialized and
 * compared in the same way.
 */
using DataSource;
using DataSource.Items;
using Serializer;
using System;

public class RoleTable : ISerializeData {
	public void Serialize(ISerializer so) {
		so.Convert<Role>(ref roles);
	}

	public bool DataEquals(object other) {
		RoleTable right = other as RoleTable;
		if (right == null) {
			return false;
		}

		// Equality is positional: the same roles in a different order compare unequal.
		if (roles.Count != right.roles.Count)
			return false;
		for (var i = 0; i < right.roles.Count; ++i) {
			if (!roles[i].DataEquals(right.roles[i]))
				return false;
		}

		return true;
	}

	public System.Collections.Generic.List<Role> roles = new System.Collections.Generic.List<Role>();

}

[Serializable]
public class CoreData : ISerializeData {
	public void Serialize(ISerializer so) {
		// The sequence of Convert calls fixes which slot each field takes in the serialized
		// stream, so reordering or inserting calls changes how existing data lines up.
		so.Convert(ref fileHead);
		so.Convert(ref currentRoleId);
		so.Convert(ref option);
		so.Convert(ref info);
		so.Convert(ref levelData);
		so.Convert(ref roleTable);
		so.Convert(ref questMngr);
		so.Convert(ref achieveMngr);
		so.Convert(ref itemMngr);
		so.Convert(ref packsave);
	}

	public bool DataEquals(object other) {
		CoreData right = other as CoreData;
		if (right == null) {
			return false;
		}
		// fileHead is not part of this comparison, so two states that differ only in version
		// compare equal.
		if (currentRoleId != right.currentRoleId
			|| !info.DataEquals(right.info)
			|| !roleTable.DataEquals(right.roleTable)
			|| !option.DataEquals(right.option)
			|| !levelData.DataEquals(right.levelData)
			|| !questMngr.DataEquals(right.questMngr)
			|| !achieveMngr.DataEquals(right.achieveMngr)
			|| !itemMngr.DataEquals(right.itemMngr)
			|| !packsave.DataEquals(right.packsave)) {
			return false;
		}

		return true;
	}


	public FileHead fileHead = new FileHead();
	public string currentRoleId = string.Empty;
	public QuestContainer questMngr = new QuestContainer();
	public AchieveContainer achieveMngr = new AchieveContainer();
	public ItemMngr itemMngr = new ItemMngr();
	public LevelInfo levelData = new LevelInfo();
	public GameOption option = new GameOption();
	public RoleTable roleTable = new RoleTable();
	public UserInfo info = new UserInfo();
	public PackageBuyRecordContainer packsave = new PackageBuyRecordContainer();
}
