using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SocialPlatforms;

public class WordListDictionary : MonoBehaviour {

	private TextAsset MytextAsset;

    public string wordToCheck = string.Empty;

	public int totalScore;
    public int colorKick;
	public int playing;

	public static int adNumber = 0;

    Dictionary<string, bool> myDictionary = new Dictionary<string, bool>();

    string[] wordArray = new string[127129];


    public GameObject createtheword;
    public GameObject listofWords;
    public GameObject rightWordtxt;
	public GameObject right;
	public GameObject wrong;
	public GameObject theMenu;
	public GameObject bestScore;
    public AudioClip rightWord;
    public AudioClip wrongWord;
	public GameObject black;

    List<string> wordMemoryArray = new List<string>();
	string resultString = " ";
	string leaderboard = "LEADERBOARD_ID_PLACEHOLDER";

    // Use this for initial word check initialization
    void Awake ()
    {
 		MytextAsset = Resources.Load("dictionary", typeof(TextAsset)) as TextAsset;
		// Splitting on both '\r' and '\n' leaves empty entries for CRLF line ends; trimming and
		// dropping them keeps lookups exact and case-sensitive.
		wordArray = MytextAsset.text.Split(new[] { '\r', '\n' }).Select(s => s.Trim()).Where(s => s.Length > 0).ToArray();   
        setTheWords();
    }

    bool checkWord(string word)
    {
        // Linear scan over the whole list on every call.
        return wordArray.Contains(word);
    }

    // Suck the word from the screen
    public void createWord()
    {
        wordToCheck = createtheword.GetComponent<Text>().text;
    }

    // Check the word
    public void check()
    {
        // If word checks is good then yay!
        if (checkWord(wordToCheck))
        {
            // A repeated word only flashes and plays the sound; a new one adds 10 per letter to
            // BestScore, e.g. "cats" adds 40.
            colorKick = 1;
			writeOutTheWords();
			gameObject.GetComponent<AudioSource>().PlayOneShot(rightWord, 1f);
			
            if(wordMemoryArray.Contains(wordToCheck)){
				//create pulse here        
				StartCoroutine(rightAlarm());
				rightWordtxt.GetComponent<Text>().text = "You already have this word";
			}
			
            // If word is not in the list then do the score and whatnot
			if (!wordMemoryArray.Contains(wordToCheck)){
                // Set the score value
				totalScore = 10*wordToCheck.Length;

                // Get the total to burn into the PlayerPrefs if there is one
				PlayerPrefs.SetInt("BestScore",PlayerPrefs.GetInt("BestScore") + totalScore);
				// Fire up the titlebar with the total score
                bestScore.GetComponent<Text>().text = "Score: " + PlayerPrefs.GetInt("BestScore");
					
				// Let's fire this into the cloud
				addScoretoGPS();
				
				// Write out the word from the screen sucking into local memory
                wordMemoryArray.Add(wordToCheck);

                // Create pulse of green
				StartCoroutine(rightAlarm());	
					
                // Write the word score out to the title screen 	
				rightWordtxt.GetComponent<Text>().text = wordToCheck + " - " + totalScore;	
				
				// List out the words into the box
				writeOutTheWords();
			}
        }    
        // If the word sucks then we're going to pulse
        if (!checkWord(wordToCheck))
        {
            colorKick = 0;
			playing = 1;
            gameObject.GetComponent<AudioSource>().PlayOneShot(wrongWord, 1f);
			
            //create pulse of red here
            StartCoroutine(wrongAlarm());
			bestScore.GetComponent<Text>().text = "Score: " + PlayerPrefs.GetInt("BestScore");
			// The assembled word is cleared only after a wrong word.
			createtheword.GetComponent<Text>().text = string.Empty;
        }
    }

     // WRONG - show the wrong indicator for a second
    IEnumerator wrongAlarm()
	{
		wrong.SetActive(true);
        yield return new WaitForSeconds(1);
		wrong.SetActive(false);
	}
	// RIGHT - show the right indicator for a second
	IEnumerator rightAlarm()
	{
		right.SetActive(true);
        yield return new WaitForSeconds(1);
		right.SetActive(false);
	}
    
    public void adCheck()
    {
		adNumber++;
		// Static, so the count survives scene reloads; it resets after each ad, giving one every
		// seventh call.
		if(adNumber >= 7)
		{
		    black.SetActive(true);
	 	    // Needs an object tagged "interstitial" carrying testGPGMenu.
	 	    GameObject.FindGameObjectWithTag("interstitial").GetComponent<testGPGMenu>().showInterstitial();
		    adNumber = 0;
		}
	}

	void Start ()
	{
        bestScore.GetComponent<Text>().text = string.Empty+PlayerPrefs.GetInt("BestScore");
    }

	public void writeOutTheWords()
	{
        string totalWords = " ";
		int wordIndex = 0;
		
		foreach (string remembered_word in wordMemoryArray) 
		{
            if(remembered_word != string.Empty) totalWords = totalWords + remembered_word + ",";
            // Keys Wordz0..WordzN-1 are rewritten in list order, and numberOfWords is set to the
            // count, so setTheWords reads back the same list.
            PlayerPrefs.SetString("Wordz"+wordIndex, remembered_word); wordIndex += 1;
			// Updated only inside the loop, so an empty list leaves the label unchanged.
			listofWords.GetComponent<Text>().text = totalWords + " ";
		}
        
        PlayerPrefs.SetInt("numberOfWords", wordMemoryArray.Count);

    }

	public void setTheWords()
	{
		// A missing count reads as 0, so nothing loads on first launch.
		for (int i = 0; i < PlayerPrefs.GetInt("numberOfWords"); i++)
		{
			wordMemoryArray.Add(PlayerPrefs.GetString("Wordz"+i));
		}
	}
	
	public void ResetTheWords()
	{
		// Blanks stored words and the found words, and zeroes numberOfWords, so nothing loads back.
		for (int i = 0; i < PlayerPrefs.GetInt("numberOfWords"); i++)
		{
			PlayerPrefs.SetString("Wordz"+i, string.Empty);
		}
		PlayerPrefs.SetInt("numberOfWords", 0);
		wordMemoryArray.Clear();
	}

	public void addScoretoGPS(){
		if (Social.localUser.authenticated)
		{
			// send a score to the leaderboard
			Social.ReportScore(PlayerPrefs.GetInt("BestScore"), leaderboard, (bool success) => {
			});
		}
	}
}
