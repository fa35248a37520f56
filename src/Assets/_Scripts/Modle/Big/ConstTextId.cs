//sg_code 的文字id
public class ConstTextId
{
	public const int text_id_10024 = 10024;	//功能未开放
	public const int text_id_10071 = 10071;
}
