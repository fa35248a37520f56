/*
 * Fills a feedback entry's title and body, sizes its background to the body, and returns the
 * height the entry occupies.
 */
using UnityEngine;


public class FeedQuestItem : MonoBehaviour 
{
    public UILabel Title;
    public UILabel Content;
    public UISprite ContentBg;

    public int setInfo(string title, string content)
    {
        Title.text = title;

        Content.text = content;

        ContentBg.height = Content.height + 10;
        return ContentBg.height + 40;
    }

}
