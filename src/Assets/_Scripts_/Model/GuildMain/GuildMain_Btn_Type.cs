//M_GuildMain.refrashGuildStatus 的状态
public class GuildMain_Btn_Type
{
	public const int VisitGuanGong = 2;
}
