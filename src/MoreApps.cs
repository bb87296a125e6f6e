/*
 * Shows a promoted-app icon: on Start, unless Amazon.isItAmazon() is true, it posts the app bundle
 * and language to the gateway. A reply with a url triggers a download of the img image, which is
 * scaled to 200×200, set as this object's Image sprite and revealed by playing the parent's
 * TweenUIPosition forward. OpenUrl opens the stored url.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MoreApps : MonoBehaviour {
    
    public string urlPromoteApps = "gateway.php?action=moreApps";
    public string urlApps = string.Empty;

    void Start() {

        Get();
    }
    void Get() {
        if (Amazon.isItAmazon()) return;

        SortedDictionary<string, string> SD = new SortedDictionary<string, string>();
        SD.Add("apps", Config.GetInstance().Bundle);
        SD.Add("lang", i18n.GetInstance().GetLangue());
        GetWWWCrypt.GetInstance().POST(urlPromoteApps, SD, CallbackGetPromoteApps, () => {});
    }

    void CallbackGetPromoteApps(SortedDictionary<string, string> SD2) {
        if (SD2.ContainsKey("url")) {
            urlApps = SD2["url"];
            // A reply that has url must also carry img, or the lookup throws.
            StartCoroutine (GetIcon (new WWW (SD2["img"])));
        }
    }
    IEnumerator GetIcon(WWW www){ 
        yield return www;

        var tex = www.texture;
        www.Dispose();
        TextureScale.Bilinear(tex, 200, 200);
        this.GetComponent<Image>().sprite = Sprite.Create(tex, new Rect (0f, 0f, tex.width, tex.height), new Vector2 (0.5f, 0.5f));

        gameObject.transform.parent.gameObject.GetComponent<TweenUIPosition> ().PlayForward ();
    }

    public void OpenUrl() {
        Application.OpenURL(urlApps);
    }
}
