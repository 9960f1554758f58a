/*
 * Runs the character-picking screen. It cycles through three character objects, hides the next
 * button while the shown character is still locked, sells characters 1 and 2 for coins, and hands
 * the choice to the level screen. The flags c1, c2 and c3 record which character is shown, and
 * exactly one of them is true after OnEnable and after every cycle step. Purchases and the
 * unlocked count are stored in PlayerPrefs under CharactersUnlocked and CurrentCash, and the coin
 * label is refreshed from CurrentCash every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class CharacterSelectionHandler : MonoBehaviour {
    public GameObject[] characters;
    public GameObject levelScreen;
    public GameObject loadingScreen;

    public GameObject nextButton;
    public GameObject lowCoins;

    public GameObject coins;
    public GameObject[] characterProperties;

    public AudioClip buttonSound;
    public GameObject mainMenu;

    /// <summary>
    /// c1, c2 and c3 stand for characters[0], [1] and [2]. Every branch that sets one of them true
    /// clears the one it leaves.
    /// </summary>
    bool c1 = true, c2, c3;

    public GameObject characterPreview;
    void OnEnable()
    {
        
        // Each enable starts again at the first character, which matches the objects switched on
        // below.
        c1 = true;
        c2 = c3 = false;
        // The three children are hidden for each of the first CharactersUnlocked entries. With a
        // count of 2, characterProperties[0] and [1] are cleared and [2] keeps its children.
        for (int i = 0; i < PlayerPrefs.GetInt("CharactersUnlocked"); i++)
        {
            characterProperties[i].transform.GetChild(0).gameObject.SetActive(false);
            characterProperties[i].transform.GetChild(1).gameObject.SetActive(false);
            characterProperties[i].transform.GetChild(2).gameObject.SetActive(false);

        }
        for(int i=0; i<3; i++)
        {
            characters[i].SetActive(false);
        }
        characters[0].SetActive(true);
        // The first character is never gated by CharactersUnlocked, so the button starts shown.
        nextButton.SetActive(true);
    }
    /// <summary>
    /// Repeats the hiding pass from OnEnable, so after a purchase raises the count, the children of
    /// every unlocked entry are cleared.
    /// </summary>
    void UnlockCharacters()
    {
        for (int i = 0; i < PlayerPrefs.GetInt("CharactersUnlocked"); i++)
        {
            characterProperties[i].transform.GetChild(0).gameObject.SetActive(false);
            characterProperties[i].transform.GetChild(1).gameObject.SetActive(false);
            characterProperties[i].transform.GetChild(2).gameObject.SetActive(false);

        }
    }
    void Update()
    {
        // Polled every frame, so the label follows any change to CurrentCash, including purchases
        // made on this screen.
        coins.GetComponent<Text>().text = PlayerPrefs.GetInt("CurrentCash").ToString();
    }
    /// <summary>
    /// id is the character index: 1 costs 500 and 2 costs 1000. CharactersUnlocked only grows, so
    /// buying 1 after 2 leaves it at 3. Any other id, or too little cash, falls through to the
    /// low-cash message.
    /// </summary>
    public void OnBuy(int id)
    {
        GetComponent<AudioSource>().PlayOneShot(buttonSound);

        // With 700 cash, id 1 passes and leaves 200, while id 2 fails and shows lowCoins.
        if (id == 1 && PlayerPrefs.GetInt("CurrentCash") >= 500)
        {
            nextButton.SetActive(true);
            PlayerPrefs.SetInt("CurrentCash", PlayerPrefs.GetInt("CurrentCash") - 500);
            if (PlayerPrefs.GetInt("CharactersUnlocked") < 2)
                PlayerPrefs.SetInt("CharactersUnlocked", 2);
            characterProperties[id].transform.GetChild(0).gameObject.SetActive(false);
            characterProperties[id].transform.GetChild(1).gameObject.SetActive(false);
            characterProperties[id].transform.GetChild(2).gameObject.SetActive(false);
            UnlockCharacters();
            return;
        }
        if (id == 2 && PlayerPrefs.GetInt("CurrentCash") >= 1000)
        {
            nextButton.SetActive(true);
            PlayerPrefs.SetInt("CurrentCash", PlayerPrefs.GetInt("CurrentCash") - 1000);
            if (PlayerPrefs.GetInt("CharactersUnlocked") < 3)
                PlayerPrefs.SetInt("CharactersUnlocked", 3);
            characterProperties[id].transform.GetChild(0).gameObject.SetActive(false);
            characterProperties[id].transform.GetChild(1).gameObject.SetActive(false);
            characterProperties[id].transform.GetChild(2).gameObject.SetActive(false);
            UnlockCharacters();
            return;
        }
        Debug.Log("Low Cash");
        lowCoins.SetActive(true);
    }
    public void OnButton (string name)
    {
        GetComponent<AudioSource>().PlayOneShot(buttonSound);

        switch (name)
        {
            // Steps forward 0 to 1 to 2 and back to 0. The character at index k needs
            // CharactersUnlocked of at least k+1 (index 2 needs 3), otherwise the next button is
            // hidden.
            case "NextCharacter":
                
                    // The else-if chain makes each press take one step; separate ifs would see the
                    // flag just set and advance again.
                    if (c1)
                    {
                        characters[0].SetActive(false);
                        characters[1].SetActive(true);
                        if (PlayerPrefs.GetInt("CharactersUnlocked") < 2)
                            nextButton.SetActive(false);
                        else nextButton.SetActive(true);
                        c1 = false;
                        c2 = true;
                    }
                    else if (c2)
                    {
                        characters[1].SetActive(false);
                        characters[2].SetActive(true);
                        if (PlayerPrefs.GetInt("CharactersUnlocked") < 3)
                            nextButton.SetActive(false);
                        else nextButton.SetActive(true);
                        c2 = false;
                        c3 = true;
                    }
                    else if (c3)
                    {
                        characters[2].SetActive(false);
                        characters[0].SetActive(true);
                        nextButton.SetActive(true);
                        c3 = false;
                        c1 = true;
                    }

                    
                break;
            // Steps backward 0 to 2 to 1 to 0, with the same unlock checks as the forward case.
            case "PreviousCharacter":
                
                    if (c1)
                    {
                        characters[0].SetActive(false);
                        characters[2].SetActive(true);
                        if (PlayerPrefs.GetInt("CharactersUnlocked") < 3)
                            nextButton.SetActive(false);
                        else nextButton.SetActive(true);
                        c1 = false;
                        c3 = true;
                    }
                    else if (c2)
                    {
                        characters[1].SetActive(false);
                        characters[0].SetActive(true);
                        nextButton.SetActive(true);
                        c2 = false;
                        c1 = true;
                    }
                    else if (c3)
                    {
                        characters[2].SetActive(false);
                        characters[1].SetActive(true);
                        if (PlayerPrefs.GetInt("CharactersUnlocked") < 2)
                            nextButton.SetActive(false);
                        else nextButton.SetActive(true);
                        c3 = false;
                        c2 = true;
                    }
                

                break;
            // Stores the choice as a 1-based number, so characters[0] becomes 1.
            case "Next":
                if (c1)
                    StaticClass.characterIndex = 1;
                if (c2)
                    StaticClass.characterIndex = 2;
                if (c3)
                    StaticClass.characterIndex = 3;
                levelScreen.SetActive(true);
                characterPreview.SetActive(false);
                gameObject.SetActive(false);
                break;
            case "Back":
                // This object's own AudioSource stops when it is deactivated just below, so the
                // click is also played on mainMenu's source.
                mainMenu.GetComponent<AudioSource>().PlayOneShot(buttonSound);
                mainMenu.SetActive(true);
                gameObject.SetActive(false);
                break;
        }
        
    }
}
