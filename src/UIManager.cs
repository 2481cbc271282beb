/*
 * Holds the scene's UI text and image references and writes game values into them. Other code
 * calls its setters with values already worked out, and it keeps no state of its own beyond those
 * references. Mission rows are addressed by one index into two parallel arrays, so that index must
 * be valid in both.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIManager : MonoBehaviour
{
    [SerializeField]
    private Text[] textNameMission;
    [SerializeField]
    private Text[] textValueMission;

    [SerializeField]
    private Text textCoinWin;
    [SerializeField]
    private Text textCoinGameOver;
    [SerializeField]
    private Text textTime;
    [SerializeField]
    private Text textHealth;
    [SerializeField]
    private Text textAmmo;
    [SerializeField]
    private Text textGrenade;
    [SerializeField]
    private Text textTitleMission;
    [SerializeField]
    private Text textScore;
    [SerializeField]
    private Text textHightScore;
    [SerializeField]
    private Text textCoinEndless;
    [SerializeField]
    private Text textNewBest;
    [SerializeField]
    private Text textTotalCoin;
    [SerializeField]
    private Text textCoinSave;
    [SerializeField]
    private Text textNumberEnemy;
    [SerializeField]
    private Text textBonusSaveMe;
    [SerializeField]
    private Text textBonusGun;
    [SerializeField]
    private Image imgIconEnemy;
    public void SetTextMission(int index, string nameMiss, string valueMiss)
    {
        // An empty name leaves the row's existing name in place, while the value is still updated.
        if (nameMiss != string.Empty)
        {
            textNameMission[index].text = nameMiss;
        }

        textValueMission[index].text = valueMiss;
    }
    public void SetTitleMission(string _title)
    {
        textTitleMission.text = _title;
    }
    public void SetCoin(int coin)
    {
        // The same coin amount goes to the win, game over and endless labels at once, whichever
        // screen is showing.
        textCoinWin.text = coin.ToString();
        textCoinGameOver.text = coin.ToString();
        textCoinEndless.text = coin.ToString();
    }
    public void SetTime(string time)
    {
        // The time label is made visible on every call.
        textTime.gameObject.SetActive(true);
        textTime.text = time;
    }
    public void SetTextHealth(int _heal)
    {
        textHealth.text = string.Empty + _heal;
    }
    public void SetTextAmmo(string _ammo)
    {
        textAmmo.text = _ammo;
    }
    public void SetTextGrenade(int _grena)
    {
        textGrenade.text = string.Empty + _grena;
    }
    public void SetTextScore(bool isNewBest,int _score, int _hightScore)
    {
        // The new best marker is toggled through the Text component, not through its GameObject.
        textNewBest.enabled = isNewBest;
        textScore.text = _score + string.Empty;
        textHightScore.text = _hightScore + string.Empty;
    }
    public void SetTextCoinSaveMe(string text_coinSave)
    {
        textCoinSave.text = text_coinSave;
    }
    public void SetTextTotalCoin(int total)
    {
        // Written as the number followed by a space and "coins", such as "120 coins".
        textTotalCoin.text = total + " coins";
    }
    /// <summary>
    /// isShow shows or hides the icon and counter. The counter text is updated in both cases.
    /// </summary>
    public void SetTextNumberEnemy(bool isShow, int number, int total)
    {
        imgIconEnemy.gameObject.SetActive(isShow);
        textNumberEnemy.gameObject.SetActive(isShow);
        textNumberEnemy.text = number + " / " + total;
    }
    public void SetTextBonus(int currentLevel)
    {
        // Levels 12, 24 and 36 get the permanent unlock text, and any other level gets the
        // one-level offer.
        if(currentLevel == 12 || currentLevel == 24 || currentLevel == 36)
        {
            textBonusGun.text = "Unlock 1 gun forever";
        }
        else
        {
            textBonusGun.text = "Free 1 gun in next level";
        }
    }
}
