/*
 * Drives a progress bar and percent label from a WWW download on each fixed step. When the
 * download finishes, it passes the result to the database loader, hides itself and records Version
 * as the data version. showLoading has to be called before anything is shown.
 */
using UnityEngine;

public class Downloading : MonoBehaviour {
	public UIProgressBar progbar;
	public UILabel loadingtext;
	public int Version;
	
	private WWW www ;
	private bool isLoading= false ;
	
	public void showLoading(WWW _www){
		isLoading = true;
		this.www = _www;
	}
	public void hideLoading(){
		isLoading=false;
		this.gameObject.SetActive(false);
	}
	void FixedUpdate(){
		if(isLoading){
			progbar.value= www.progress;
			// Rounds up, so progress 0.423 gives 42.3, which becomes 43 and shows as "43%"; any
			// progress above zero shows at least 1%.
			int v = Mathf.CeilToInt(www.progress*100);
			loadingtext.text = v +"%";

			//完成下载，储存数据
			if(www.isDone){
				// The flag is cleared first so that the finished download is handed off only once,
				// even if the object stays active.
				isLoading = false;
				SceneConfig.instance()._root.ConnDBInc.loadFromDownload(www);
				this.gameObject.SetActive(false);
				// The data version is recorded only after loadFromDownload has been called.
				SceneConfig.instance().setDataVersion(Version);
			}
		}
	}
}
