/*
 * Drives the foot game HUD through NGUI labels, sprites and tweeners. Start disables the component
 * and logs an error when a required link is missing. UpdateScore, UpdateTimer and
 * DisplayFloatingText check enabled and do nothing in that case, while the result, combo and
 * countdown updates write directly. Floating score texts are spawned under a parent, coloured and
 * tweened, then destroyed by a coroutine two seconds later. Results show the rank, a new-highscore
 * flag, the saved best score and a medal sprite picked by rank.
 */
using UnityEngine;
using Common;

internal class FootUIManager : MonoBehaviour
{
    public UILabel scoreLabel;
    public UILabel timerLabel;
    public UILabel resultLabel;
    public UILabel bestResultLabel;
    public UILabel comboLabel;
    public GameObject floatingTextPrefab;
    public GameObject floatingTextParent;
    public UISprite medalSprite;
    public UISprite countdownSprite;
    public GameObject newHighScoreSprite;

    public UILabel resultRankingLabel;

    public UITweener countdownTweener;

    private void Start()
    {
        if (scoreLabel &&
            	timerLabel &&
            	resultLabel &&
            	bestResultLabel &&
                resultRankingLabel &&
			    countdownSprite &&
                countdownTweener &&
			    floatingTextPrefab &&
			    floatingTextParent &&
                newHighScoreSprite)
        {
            return;
        }
        enabled = false;
        Debug.LogError("UIManager - Unlinked property");
    }

    private void Update()
    {
    }

    public void UpdateScore(int _score)
    {
        if (enabled)
        {

            scoreLabel.text = _score.ToString();
        }
    }

    public void UpdateTimer(double _timeRemaining)
    {
        if (enabled)
        {

            // Whole seconds and hundredths are split by truncation. For example, 12.347 gives "12"
            // and (int)(0.347*100)=34, so the label reads "12:34".
            var seconds = ((int)(_timeRemaining)).ToString();
            string miliseconds;
            // Zero skips the arithmetic and prints "00" directly.
            if (_timeRemaining != 0.0F)
            {
                miliseconds = ((int)((_timeRemaining - (int)_timeRemaining) * 100)).ToString("00"); //Gestion pour avoir 2 chiffres apres la virgule      
            }
            else
                miliseconds = "00";                                     
            timerLabel.text = seconds + ":" + miliseconds;
        }
    }

    public void UpdateResult(int a_newScore, bool a_isNewHighscore, int a_rank)
    {
        // The rank is prefixed with '#', so rank 2 shows "#2".
        resultRankingLabel.text = "#" + a_rank;

        if (a_isNewHighscore)
        {
            newHighScoreSprite.SetActive(true);
        }
        else
        {
            newHighScoreSprite.SetActive(false);
        }

        // The best score comes from the save, not from the arguments.
        GameModeProgress playerSave = ServiceLocator<GameContext>.Instance.GlobalDataMgr.GetGameModeProgress();
        GameModeRecord foot = playerSave.BuyDataMap["FootGameMode"].lBuyData;
        resultLabel.text = a_newScore.ToString();
        bestResultLabel.text = foot.Best.ToString();

        // Ranks 1, 2 and 3 each get their own trophy sprite; any other rank, including 0 or a
        // negative value, gets the default one.
        switch (a_rank)
        {
            case 1:
                medalSprite.spriteName = "MotionSport_hud_trophee_or";
                break;
            case 2:
                medalSprite.spriteName = "MotionSport_hud_trophee_argent";
                break;
            case 3:
                medalSprite.spriteName = "MotionSport_hud_trophee_bronze";
                break;
            default:
                medalSprite.spriteName = "MotionSport_hud_trophee_chocolat";
                break;
        }
        // MakePixelPerfect resizes the sprite to the native size of the newly chosen image.
        medalSprite.MakePixelPerfect();
    }

    public void UpdateComboLabel(int a_newComboValue)
    {
        comboLabel.text = "x" + a_newComboValue;
    }
    internal void Countdown(int _number)
    {
        if (countdownSprite)
        {
            if (!countdownSprite.gameObject.activeInHierarchy)
            {
                countdownSprite.gameObject.SetActive(true);
            }
            countdownSprite.gameObject.SetActive(true);

            // Digits 1 to 9 select a numbered sprite and replay the tween only when the sprite
            // changes, so repeated calls with the same number do not restart it. A value of 0
            // shows the go sprite and replays on every call, -1 hides the sprite, and any other
            // value leaves the sprite unchanged.
            if (_number > 0 && _number < 10)
            {
                if (countdownSprite.spriteName != "MotionSport_chiffre" + _number)
                {
                    countdownSprite.spriteName = "MotionSport_chiffre" + _number;
                    countdownTweener.Reset();
                    countdownTweener.PlayForward();
                }
            }
            else if (_number == 0)
            {
                countdownSprite.spriteName = "MotionSport_go";
                countdownTweener.Reset();
                countdownTweener.PlayForward();
            }
            else if (_number == -1)
            {
                countdownSprite.gameObject.SetActive(false);
            }
            countdownSprite.MakePixelPerfect();
        }
    }

    public void DisplayFloatingText(int _scoreModifier, Vector3 position)
    {
        if (enabled)
        {
            GameObject go = NGUITools.AddChild(floatingTextParent, floatingTextPrefab) as GameObject;
            MSFloatingTextMovement ft = go.GetComponent<MSFloatingTextMovement>();
            UILabel label = ft.GetComponent<UILabel>();

            // A zero modifier leaves the prefab's label text and colour unchanged.
            if (_scoreModifier > 0)
            {
                label.text = "+" + _scoreModifier;
                label.color = ft.positiveColor;
            }
            else if (_scoreModifier < 0)
            {
                label.text = "" + _scoreModifier;
                label.color = ft.negativeColor;
            }
            ft.transform.localPosition = position;

            // Every tweener on the spawned text starts forward, and the coroutine below removes
            // the object after two seconds.
            foreach (UITweener tween in ft.GetComponents<UITweener>())
            {
                tween.PlayForward();
            }

            Coroutine co = StartCoroutine(DelayAndDestroy(ft.gameObject));
        }
    }

    private System.Collections.IEnumerator DelayAndDestroy(GameObject _ft)
    {
        yield return new WaitForSeconds(2.0F);
        NGUITools.Destroy(_ft);
        yield return 0;
    }
}
