/*
 * Manages the local game database at persistentDataPath/gamedata.db. Awake deletes that file when
 * it is older than streamingAssets/gamedata.sql, then opens it, running the script only when the
 * file is missing. loadFromServer starts a download and shows its progress. loadFromDownload then
 * closes and deletes the database, rebuilds it from the downloaded text and raises event_in
 * "gamedata".
 */
using UnityEngine;
using System.Collections;
using System.IO;

/// <summary>
/// 本地游戏数据库：首次启动由 gamedata.sql 生成，数据版本更新时由服务器下载的脚本重建
/// </summary>
public class ConnDB : MonoBehaviour
{
	public static ConnDB ins;
	public SQLiteDB DB;

	private string dbPath;

	public virtual void Awake()
	{
		ins = this;
		Directory.CreateDirectory(Application.persistentDataPath);
		dbPath = Application.persistentDataPath + "/gamedata.db";
		string _Script = Application.streamingAssetsPath + "/gamedata.sql";
		// For example, a database written before the bundled script was last changed is deleted
		// and rebuilt from the script.
		if (File.Exists(dbPath) && File.GetLastWriteTimeUtc(dbPath) < File.GetLastWriteTimeUtc(_Script))
		{
			File.Delete(dbPath);
		}
		// An existing database is opened with no script, which keeps its data.
		build(File.Exists(dbPath) ? null : File.ReadAllText(_Script));
	}

	private void build(string _Sql)
	{
		DB = new SQLiteDB();
		DB.Open(dbPath);
		if (_Sql != null)
		{
			DB.Exec(_Sql);
		}
	}

	public IEnumerator loadFromServer(int _Version, string _URL)
	{
		WWW www = new WWW(_URL);
		// The coroutine only starts the request and hands it, with the version, to the downloading
		// display; the rebuild happens in loadFromDownload.
		SceneConfig.instance().show_downloading(www);
		(FindObjectOfType(typeof(Downloading)) as Downloading).Version = _Version;
		yield return www;
	}

	//下载完成，重建数据库
	public void loadFromDownload(WWW _www)
	{
		// On a download error the login error is shown and the current database is left open and
		// unchanged.
		if (!string.IsNullOrEmpty(_www.error))
		{
			SceneConfig.instance()._root.showLoginError(_www.error);
			return;
		}
		// The database is closed before its file is deleted and rebuilt from the downloaded text.
		DB.Close();
		File.Delete(dbPath);
		build(_www.text);
		EventCenter.instance().send(this, "event_in", "gamedata");
	}
}
