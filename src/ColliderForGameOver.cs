/*
 * On first contact with a "Ground"-tagged object, shows the failure image, shows an interstitial
 * ad 1.5 seconds later, then after three more seconds hides the image and shows game over.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ColliderForGameOver : MonoBehaviour
{
    /// <summary>
    /// Static, so one failure is shared by all instances until any instance's Start sets it back to
    /// true.
    /// </summary>
    static bool canFail;
    public GameObject FailedImage;

    // Use this for initialization
    void Start()
    {
        canFail = true;
    }

    void OnCollisionEnter(Collision other)
    {

        if (other.gameObject.tag == "Ground"&&canFail)
        {
            canFail = false;
            print("adload");
            FailedImage.GetComponent<Image>().enabled = true;
            Invoke("LoadAd", 1.5f);

        }        
    }

    void GameOver()
    {
        FailedImage.GetComponent<Image>().enabled = false;
        FindObjectOfType<GameplayScript>().ShowGameOver();
    }

    private void LoadAd()
    {
        Invoke("GameOver", 3);
        FindObjectOfType<GoogleMobileAdsDemoScript>().ShowInterstitial();

    }
}
