//功能开关: 值为 sg_switch 表(及 sg_guide.mainid)的 id
public enum SystemType
{
	/// <summary>
	/// Values run from 1 to 24 with no gaps; changing one points that feature at another table row.
	/// </summary>
	Squads = 1,
	EquipStrength = 2,
	Shop = 3,
	Sign = 4,
	LevelGift = 5,
	EliteCopy = 6,
	DailyQuest = 7,
	Arena = 8,
	FamousGeneral = 9,
	Refine = 10,
	Destiny = 11,
	ActivityCopy = 12,
	RobTreasure = 13,
	TreasureStrength = 14,
	TreasurePurify = 15,
	EquipBaptize = 16,
	Contest = 17,
	PracticeTower = 18,
	Pet = 19,
	Astral = 20,
	WarSoul = 21,
	Army = 22,
	BossFight = 23,
	Resources = 24
}
