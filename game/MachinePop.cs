/*
 * Runs the menu and the play loop. Start seeds PlayerPrefs on first launch and fills the coin,
 * score and box labels. When the static playNow is 1, Start hides the menu and launches a letter
 * box every 2 seconds. Coins buy boxes, each rolled letter lowers the Box count, and checkBox
 * returns to the menu at zero by reloading with playNow set to 0.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class MachinePop : MonoBehaviour
{
	public GameObject letterBox;
	public GameObject letterObject;
	public GameObject[] Letterz;
	public GameObject CoinAmountMenu;
	public GameObject CoinAmountPlay;
	public GameObject Score;
	public GameObject BoxesAmountPlay;
	/// <summary>
	/// Static, so it keeps its value when the scene reloads; playGame and checkBox set it just
	/// before reload to choose play or menu mode.
	/// </summary>
	public static int playNow;
	int popInterval = 2;
	int letterSlot;
	int randomSide;
	int randomSideForce;
	public GameObject playMenu;
	public GameObject Boxestext;
	public GameObject boxesLeft;
	public virtual void Start()
	{
		// Runs once per install, because the flag key stays 1 until resetGame deletes all keys.
		if (PlayerPrefs.GetInt("firsttime") != 1)
		{
			PlayerPrefs.SetInt("Box", 100);
			PlayerPrefs.SetInt("Coins", 10);
			PlayerPrefs.SetInt("firsttime", 1);
		}
		showCoins();
		if (playNow == 1)
		{
			Boxestext.SetActive(true);
			playMenu.SetActive(false);
			InvokeRepeating("Pop", popInterval, popInterval);
		}
	}
	public virtual void Pop()
	{
		// The int overload excludes the upper bound, so the spawn x runs from -7 to 6.
		randomSide = Random.Range(-7, 7);
		Letterz[letterSlot] = (GameObject) Object.Instantiate(letterBox, new Vector3(randomSide, -10, 0), Quaternion.Euler(0, 0, 180));
		Letterz[letterSlot].transform.parent = letterObject.transform;
		// The sideways impulse pushes toward the middle: x = 5 gives -7 to -3, x = -5 gives 2 to
		// 6, and x from -2 to 2 gets none.
		if (randomSide > 2)
		{
			randomSideForce = Random.Range(-7, -2);
		}
		else if (randomSide < -2)
		{
			randomSideForce = Random.Range(2, 7);
		}
		else
		{
			randomSideForce = 0;
		}
		((Rigidbody) Letterz[letterSlot].GetComponent(typeof(Rigidbody))).AddForce(randomSideForce, 17, 0, UnityEngine.ForceMode.Impulse);
		letterSlot++;
		// Slots wrap 0, 1, 2, so Letterz needs at least three elements and the fourth box reuses
		// slot 0.
		if (letterSlot == 3)
		{
			letterSlot = 0;
		}
	}
	public virtual void wordify()
	{
		// Lowercases the built word for the check, and the label is cleared afterwards so the next
		// word starts empty.
		string finalWord = ((UnityEngine.UI.Text) GameObject.FindGameObjectWithTag("Finish").GetComponent(typeof(UnityEngine.UI.Text))).text.ToLower();
		((WordListDictionary) GetComponent(typeof(WordListDictionary))).wordToCheck = finalWord;
		((WordListDictionary) GetComponent(typeof(WordListDictionary))).check();
		((UnityEngine.UI.Text) GameObject.FindGameObjectWithTag("Finish").GetComponent(typeof(UnityEngine.UI.Text))).text = string.Empty;
	}
	public virtual void rategame()
	{
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.lettergame");
	}
	public virtual void resetGame()
	{
		PlayerPrefs.DeleteAll();
		Application.LoadLevel(Application.loadedLevel);
	}
	public virtual void reload()
	{
		Application.LoadLevel(Application.loadedLevel);
	}
	public virtual void QuitGame()
	{
		Application.Quit();
	}
	public virtual void Pause()
	{
		((UnityEngine.UI.Text) CoinAmountMenu.GetComponent(typeof(UnityEngine.UI.Text))).text = Boo.Lang.Runtime.RuntimeServices.op_Addition("Coins: ", PlayerPrefs.GetInt("Coins"));
		// Freezes time-scaled motion and the repeating Pop calls until Resume sets the scale back
		// to 1.
		Time.timeScale = 0;
	}
	public virtual void Resume()
	{
		Time.timeScale = 1;
	}
	public virtual void showCoins()
	{
		((UnityEngine.UI.Text) CoinAmountMenu.GetComponent(typeof(UnityEngine.UI.Text))).text = Boo.Lang.Runtime.RuntimeServices.op_Addition("Coins: ", PlayerPrefs.GetInt("Coins"));
		((UnityEngine.UI.Text) CoinAmountPlay.GetComponent(typeof(UnityEngine.UI.Text))).text = Boo.Lang.Runtime.RuntimeServices.op_Addition("Coins: ", PlayerPrefs.GetInt("Coins"));
		((UnityEngine.UI.Text) Score.GetComponent(typeof(UnityEngine.UI.Text))).text = Boo.Lang.Runtime.RuntimeServices.op_Addition("Your Score: ", PlayerPrefs.GetInt("BestScore"));
		((UnityEngine.UI.Text) BoxesAmountPlay.GetComponent(typeof(UnityEngine.UI.Text))).text = Boo.Lang.Runtime.RuntimeServices.op_Addition("Boxes: ", PlayerPrefs.GetInt("Box"));
	}
	public virtual void AdtoCoin()
	{
		((testGPGMenu) GameObject.FindGameObjectWithTag("interstitial").GetComponent(typeof(testGPGMenu))).showInterstitial();
		showCoins();
	}
	public virtual void BuyBoxes()
	{
		// Three coins buy 100 boxes; with fewer coins nothing changes, but the labels still
		// refresh.
		if (PlayerPrefs.GetInt("Coins") >= 3)
		{
			PlayerPrefs.SetInt("Box", (PlayerPrefs.GetInt("Box") + 100));
			PlayerPrefs.SetInt("Coins", (PlayerPrefs.GetInt("Coins") - 3));
		}
		showCoins();
	}
	public virtual void playGame()
	{
		if (PlayerPrefs.GetInt("Box") > 0)
		{
			playNow = 1;
			reload();
		}
	}
	public virtual void checkBox()
	{
		((UnityEngine.UI.Text) boxesLeft.GetComponent(typeof(UnityEngine.UI.Text))).text = Boo.Lang.Runtime.RuntimeServices.op_Addition("Boxes: ", PlayerPrefs.GetInt("Box"));
		// Only an exact 0 ends play mode and reloads into the menu.
		if (PlayerPrefs.GetInt("Box") == 0)
		{
			playNow = 0;
			reload();
		}
	}
}
