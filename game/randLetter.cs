/*
 * Runs the letter round of the game. It fills the LetObj slots with frequency-weighted random
 * letters, sets how many slots are visible, updates the score and death screen, and recolors UI.
 * Player state lives in PlayerPrefs keys: "score", "BestScore", "letters" and "nmbrAdder".
 * LetterSelection reads LetterArray by index, so Main must fill it before randomLetter or reLoad
 * runs. reLoad starts each round: it clears the right and wrong markers, redraws every slot and
 * plays the arm animation.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public partial class randLetter : MonoBehaviour {
	public GameObject wrong;
	public GameObject right;
	public string doneWord = "nada";
	/// <summary>
	/// NumberOfLetters hides or shows the parents of indices 3 and 4, so this array needs at least
	/// five entries.
	/// </summary>
	public GameObject[] LetObj = new GameObject[5];
	public AudioClip playSound;
	public GameObject wordButton;
	public GameObject ScoreText;
	public GameObject MenuDeath;
	public GameObject MultiplierText;
	public GameObject bestScore;
	/// <summary>
	/// Holds A to Z at indices 0 to 25 once Main runs, and LetterSelection picks from it by fixed
	/// index.
	/// </summary>
	public UnityScript.Lang.Array LetterArray = new UnityScript.Lang.Array();
	public GameObject arm;
	private Color colorNow;
	public GameObject[] respawns;
	public GameObject playButton;
	public GameObject coinButton;
	public Color color1 = new Color (0.2f, 0.3f, 0.4f, 0.5f);
	public Color color2 = new Color (0.2f, 0.3f, 0.4f, 0.5f);
	public Color color3 = new Color (0.2f, 0.3f, 0.4f, 0.5f);
	public Color color4 = new Color (0.2f, 0.3f, 0.4f, 0.5f);
	/// <summary>
	/// Each call advances the slot count one step through 3, 4, 5 and back to 3. It stores the
	/// current count in "letters" and the next step in "nmbrAdder". For example, with no key saved
	/// it shows 3X, hides slots 3 and 4, and stores 4. A stored value outside 3 to 5 changes
	/// nothing.
	/// </summary>
	public void NumberOfLetters(){
		// A missing key starts the cycle at 3.
		if (PlayerPrefs.GetInt ("nmbrAdder", 3) == 3) {
			MultiplierText.GetComponent<Text> ().text = "3X";
			PlayerPrefs.SetInt ("letters", 3);
			LetObj [3].transform.parent.gameObject.SetActive (false);
			LetObj [4].transform.parent.gameObject.SetActive (false);
			PlayerPrefs.SetInt ("nmbrAdder", PlayerPrefs.GetInt ("nmbrAdder", 3) + 1);
		}
		else if (PlayerPrefs.GetInt ("nmbrAdder") == 4) {
			MultiplierText.GetComponent<Text> ().text = "4X";
			PlayerPrefs.SetInt ("letters", 4);
			LetObj [3].transform.parent.gameObject.SetActive (true);
			LetObj [4].transform.parent.gameObject.SetActive (false);
			PlayerPrefs.SetInt ("nmbrAdder", PlayerPrefs.GetInt ("nmbrAdder") + 1);

		} else if (PlayerPrefs.GetInt ("nmbrAdder") == 5) {
			MultiplierText.GetComponent<Text> ().text = "5X";
			PlayerPrefs.SetInt ("letters", 5);
			// Slot 3 is left as the previous step set it, so the 5 step relies on coming after the
			// 4 step.
			LetObj [4].transform.parent.gameObject.SetActive (true);
			PlayerPrefs.SetInt ("nmbrAdder", 3);
		}
		
	}
	public void Charge(){
		// The label reads "score" from PlayerPrefs, so whatever changes the score must save it
		// before this runs.
		ScoreText.GetComponent<Text>().text = "Score: "  + PlayerPrefs.GetInt("score");
		// Game death! Show the best score on the death screen and open it
		if (PlayerPrefs.GetInt("score") <= 0) {
				bestScore.GetComponent<Text> ().text = "Best Score: " + PlayerPrefs.GetInt ("BestScore");
				MenuDeath.SetActive (true);
		}
	
	}
	public void newGame(){
		// Resets the saved score to 100 before the scene loads, so Charge in the new scene does
		// not open the death menu at once.
		PlayerPrefs.SetInt("score", 100);
		Application.LoadLevel ("Start");

	}
	// This picks the letter each time, weighted by how common each letter is
	public virtual string LetterSelection() {
		// Integer Random.Range excludes its upper bound, so num runs from 0 to 1429, which matches
		// the end of the top band. Each band's width is that letter's weight out of 1430. For
		// example, num 500 falls in 417 to 526 and yields index 14, O, a chance of 110 in 1430.
		int num = Random.Range(0, 1430);
		string letter = string.Empty ;
		
		// Bands must stay in ascending order because each test assumes every lower band already
		// failed. Each band starts at its lower boundary, so no roll reaches the final else.
		if(num < 171 )
		{
			letter = (string)LetterArray[4];
			
		} else if (num >= 171 && num < 301)
		{
			letter = (string)LetterArray[19];
			
		} else if (num >= 301 && num < 417)
		{
			letter = (string)LetterArray[0];
			
		} else if (num >= 417 && num < 527)
		{
			letter = (string)LetterArray[14];
			
		} else if (num >= 527 && num < 631)
		{
			letter = (string)LetterArray[8];
			
		} else if (num >= 631 && num < 730)
		{
			letter = (string)LetterArray[13];
			
		} else if (num >= 730 && num < 820)
		{
			letter = (string)LetterArray[18];
			
		} else if (num >= 820 && num < 906)
		{
			letter = (string)LetterArray[17];
			
		} else if (num >= 906 && num < 990)
		{
			letter = (string)LetterArray[7];
			
		} else if (num >= 990 && num < 1051)
		{
			letter = (string)LetterArray[3];
			
		} else if (num >= 1051 && num < 1108)
		{
			letter = (string)LetterArray[11];
			
		} else if (num >= 1108 && num < 1149)
		{
			letter = (string)LetterArray[20];

		} else if (num >= 1149 && num < 1188)
		{
			letter = (string)LetterArray[2];
			
		} else if (num >= 1188 && num < 1225)
		{
			letter = (string)LetterArray[12];
			
		} else if (num >= 1225 && num < 1258)
		{
			letter = (string)LetterArray[5];
			
		} else if (num >= 1258 && num < 1288)
		{
			letter = (string)LetterArray[24];
			
		} else if (num >= 1288 && num < 1318)
		{
			letter = (string)LetterArray[22];
			
		} else if (num >= 1318 && num < 1347)
		{
			letter = (string)LetterArray[6];
			
		} else if (num >= 1347 && num < 1373)
		{
			letter = (string)LetterArray[15];
			
		} else if (num >= 1373 && num < 1394)
		{
			letter = (string)LetterArray[1];
			
		} else if (num >= 1394 && num < 1410)
		{
			letter = (string)LetterArray[21];
			
		} else if (num >= 1410 && num < 1420)
		{
			letter = (string)LetterArray[10];
			
		} else if (num >= 1420 && num < 1423)
		{
			letter = (string)LetterArray[23];

		} else if (num >= 1423 && num < 1425)
		{
			letter = (string)LetterArray[16];
			
		} else if (num >= 1425 && num < 1427)
		{
			letter = (string)LetterArray[9];

		} else if (num >= 1427 && num < 1430)
		{
			letter = (string)LetterArray[25];
			
		} else {
			letter = (string)LetterArray[3];
			
		}
		return letter;
	}
	/// <summary>
	/// Starts a new round: hides both answer markers, then redraws every slot, including hidden
	/// ones.
	/// </summary>
	public virtual void reLoad(){
		right.SetActive (false);
		wrong.SetActive (false);
		randomLetter();
		arm.transform.GetComponent<Animation>().Play("arm");
	}
	// Draws a new letter into every slot, shown on its Text and kept in its LetterComponent
	public virtual void randomLetter(){
		foreach (GameObject slot in LetObj) {
			// The drawn letter is stored first and the Text copies it, so the component and the
			// label match.
			slot.GetComponent<LetterComponent> ().letter = LetterSelection ();
			slot.GetComponent<Text> ().text = slot.GetComponent<LetterComponent> ().letter;
		}
	}
	public virtual void menu(){
		Application.LoadLevel ("Intro");
	}

	public virtual void wheel(){
		// When colorKick is neither 0 nor 1, colorNow keeps its previous value and that color is
		// reapplied.
		if (GameObject.FindGameObjectWithTag ("MainCamera").GetComponent<WordListDictionary> ().colorKick == 0)
			colorNow = Color.red;
		else if (GameObject.FindGameObjectWithTag ("MainCamera").GetComponent<WordListDictionary> ().colorKick == 1)
			colorNow = Color.green;
		// The tag search runs on every call, so objects tagged since the last call are recolored
		// too.
		respawns = GameObject.FindGameObjectsWithTag("colorlvl");
		foreach (GameObject coloredObject in respawns)
		{
			coloredObject.GetComponent<Image>().color = colorNow;
		}
		// The four inspector colors are applied after the tag pass, so they win if any of these
		// buttons also carries the colorlvl tag.
		secondWheel ();

	}

	public virtual void secondWheel(){
		wordButton.GetComponent<Image>().color = color1;
		MultiplierText.transform.parent.gameObject.GetComponent<Image>().color = color2;
		playButton.GetComponent<Image>().color = color3;
		coinButton.GetComponent<Image>().color = color4;
	}
	/// <summary>
	/// Fills LetterArray with A to Z. Keep this order, because LetterSelection names letters only
	/// by index.
	/// </summary>
	public void Main () {
		LetterArray[0] = "A";
		LetterArray[1] = "B";
		LetterArray[2] = "C";
		LetterArray[3] = "D";
		LetterArray[4] = "E";
		LetterArray[5] = "F";
		LetterArray[6] = "G";
		LetterArray[7] = "H";
		LetterArray[8] = "I";
		LetterArray[9] = "J";
		LetterArray[10] = "K";
		LetterArray[11] = "L";
		LetterArray[12] = "M";
		LetterArray[13] = "N";
		LetterArray[14] = "O";
		LetterArray[15] = "P";
		LetterArray[16] = "Q";
		LetterArray[17] = "R";
		LetterArray[18] = "S";
		LetterArray[19] = "T";
		LetterArray[20] = "U";
		LetterArray[21] = "V";
		LetterArray[22] = "W";
		LetterArray[23] = "X";
		LetterArray[24] = "Y";
		LetterArray[25] = "Z";

	}
}
