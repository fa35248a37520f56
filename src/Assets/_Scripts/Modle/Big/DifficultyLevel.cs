//关卡难度 0-简单,1-普通,2-困难
public enum DifficultyLevel
{
	Simple = 0,
	Normal = 1,
	Hard = 2
}
