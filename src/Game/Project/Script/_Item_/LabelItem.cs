/*
 * Fills a title label and a content label from a JSON node and returns the height the entry needs.
 */
using UnityEngine;
using SimpleJSON;

public class LabelItem : MonoBehaviour
{
		public UILabel Title;
		public UILabel ContentText;



		public int SetInfo(JSONNode info,int mIndex)
		{

				Title.text = (string)info["title"];
				ContentText.text = (string)info["content"];
				int retHeight;
				
				int textHeight = ContentText.height;
				// The result is 78 plus the content label's current height plus 10. For example, a
				// height of 40 gives 128.
				retHeight=  78+textHeight+10;
				
				return retHeight;

		}
		public void Destroy()
		{
				GameObject.Destroy(this.gameObject);
		}
}
