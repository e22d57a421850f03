/*
 * Runs the bike-letter collection challenge. Awake points the GameController spawn at the selected
 * config and shows or hides the letter UI. CalledStart activates only that config's finish line
 * and four letters. Collect records each pickup, and GetAndCheckForTrophy turns the count into a
 * medal and cash reward. The selected config is read as collectBikeConfigs[LevelsManager.gameNb].
 * The four flags are shared by Collect and GetAndCheckForTrophy and are cleared by CalledStart,
 * which must run before a new attempt.
 */
using UnityEngine;

public class CollectBike : MonoBehaviour
{
    /// <summary>
    /// One entry per challenge, indexed by LevelsManager.gameNb, holding the spawn point, finish
    /// line, four letter objects, parts to hide, medal cash values, title and ad flag.
    /// </summary>
    public CollectBikeConfig[] collectBikeConfigs;

    public BIKECollectUI collectUI;

    /// <summary>
    /// Set by Collect and counted by GetAndCheckForTrophy; CalledStart resets all four to false.
    /// </summary>
    private bool BCollected;
    private bool ICollected;
    private bool KCollected;
    private bool ECollected;

    public bool isMainMenu;

    private void Awake()
    {
        // Menu instances skip this setup, so neither the spawn point nor the UI visibility is
        // changed there.
        if(isMainMenu == false)
        {
            if (LevelsManager.gameType == GAME_TYPE.COLLECT_BIKE_LETTERS)
            {
                // Indexes by gameNb, so an out-of-range value throws here before the UI is shown.
                GetComponent<GameController>().SpawnTransform = collectBikeConfigs[LevelsManager.gameNb].spawnPoint;
                collectUI.gameObject.SetActive(true);
            }
            else
            {
                collectUI.gameObject.SetActive(false);
            }
        }
    }

    public void CalledStart()
    {
        // First pass hides the finish line and letters of every config except the selected one;
        // when the game type is not letter collection, every config is hidden.
        for (int i = 0; i < collectBikeConfigs.Length; i++)
        {
            if (i != LevelsManager.gameNb || LevelsManager.gameType != GAME_TYPE.COLLECT_BIKE_LETTERS)
            {
                collectBikeConfigs[i].finishLine.gameObject.SetActive(false);
                collectBikeConfigs[i].BLetter.gameObject.SetActive(false);
                collectBikeConfigs[i].ILetter.gameObject.SetActive(false);
                collectBikeConfigs[i].KLetter.gameObject.SetActive(false);
                collectBikeConfigs[i].ELetter.gameObject.SetActive(false);
            }
        }

        // Second pass shows only the selected config's objects and hides its toDisableParts, which
        // nothing in this class turns back on.
        for (int i = 0; i < collectBikeConfigs.Length; i++)
        {
            if(i == LevelsManager.gameNb && LevelsManager.gameType == GAME_TYPE.COLLECT_BIKE_LETTERS)
            {
                collectBikeConfigs[i].finishLine.gameObject.SetActive(true);
                collectBikeConfigs[i].BLetter.gameObject.SetActive(true);
                collectBikeConfigs[i].ILetter.gameObject.SetActive(true);
                collectBikeConfigs[i].KLetter.gameObject.SetActive(true);
                collectBikeConfigs[i].ELetter.gameObject.SetActive(true);

                foreach (Transform t in collectBikeConfigs[i].toDisableParts)
                {
                    t.gameObject.SetActive(false);
                }
            }
        }

        // Clearing the flags here means a restart counts only letters picked up in the new run.
        BCollected = false;
        ICollected = false;
        KCollected = false;
        ECollected = false;
    }

    public void Collect(string _letterName)
    {
        // Names other than "B", "I", "K" and "E" match no case and change nothing; collecting the
        // same letter twice repeats the same hide and UI call.
        switch (_letterName)
        {
            case "B": BCollected = true; collectBikeConfigs[LevelsManager.gameNb].BLetter.gameObject.SetActive(false); collectUI.enableLetter(BIKECollectUI.BIKE_LETTER.B); break;
            case "I": ICollected = true; collectBikeConfigs[LevelsManager.gameNb].ILetter.gameObject.SetActive(false); collectUI.enableLetter(BIKECollectUI.BIKE_LETTER.I); break;
            case "K": KCollected = true; collectBikeConfigs[LevelsManager.gameNb].KLetter.gameObject.SetActive(false); collectUI.enableLetter(BIKECollectUI.BIKE_LETTER.K); break;
            case "E": ECollected = true; collectBikeConfigs[LevelsManager.gameNb].ELetter.gameObject.SetActive(false); collectUI.enableLetter(BIKECollectUI.BIKE_LETTER.E); break;
        }
        
    }

    public void FinishCollect()
    {

    }

    public Vector2 GetAndCheckForTrophy()
    {
        int lettersCollected = 0;

        if (BCollected) { lettersCollected++; }
        if (ICollected) { lettersCollected++; }
        if (KCollected) { lettersCollected++; }
        if (ECollected) { lettersCollected++; }
        int _medalNb = 0;
        int _gain = 0;

        // Example: with B, K and E collected the count is 3, giving medal 2 and the silver cash; 0
        // or 1 letter leaves medal and gain at 0.
        if (lettersCollected == 4)
        {

            _medalNb = 3;
            _gain = collectBikeConfigs[LevelsManager.gameNb].goldMedal.cash;

        }
        else if (lettersCollected == 3)
        {
            _medalNb = 2;
            _gain = collectBikeConfigs[LevelsManager.gameNb].silverMedal.cash;
        }
        else if (lettersCollected == 2)
        {
            _medalNb = 1;
            _gain = collectBikeConfigs[LevelsManager.gameNb].bronzeMedal.cash;
        }

        // The stored medal only rises, so a worse run leaves the best recorded medal in place.
        if(LevelsManager.getMedal(LevelsManager.getLevelValueByLoadedLevel(), GAME_TYPE.COLLECT_BIKE_LETTERS, LevelsManager.gameNb) < _medalNb)
        {
            LevelsManager.setMedal(LevelsManager.getLevelValueByLoadedLevel(), GAME_TYPE.COLLECT_BIKE_LETTERS, LevelsManager.gameNb, _medalNb);
        }

        // The cash is added on every run that earns a medal, even when that medal was already
        // held.
        if(_gain > 0)
        {
            CritV.sgmdb(CritV.ggmdbz() + _gain);
        }

        // x carries the medal number from 0 to 3 and y the cash earned.
        return new Vector2(_medalNb, _gain);
    }

    public string[] GetObjectives()
    {
        // Lines are ordered gold, silver, bronze to match the 4, 3 and 2 letter thresholds in
        // GetAndCheckForTrophy.
        return new string[] {
            "All letters - [" + collectBikeConfigs[LevelsManager.gameNb].goldMedal.cash.ToString() + "$]",
            "3 letters - [" + collectBikeConfigs[LevelsManager.gameNb].silverMedal.cash.ToString() + "$]",
            "2 letters - [" + collectBikeConfigs[LevelsManager.gameNb].bronzeMedal.cash.ToString() + "$]"
        };
    }

    /// <summary>
    /// Same text as the parameterless version, but for the config at _gameNb instead of the active
    /// one.
    /// </summary>
    public string[] GetObjectives(int _gameNb)
    {
        return new string[] {
            "All letters - [" + collectBikeConfigs[_gameNb].goldMedal.cash.ToString() + "$]",
            "3 letters - [" + collectBikeConfigs[_gameNb].silverMedal.cash.ToString() + "$]",
            "2 letters - [" + collectBikeConfigs[_gameNb].bronzeMedal.cash.ToString() + "$]"
        };
    }

    public string GetTitle(int _gameNb)
    {
        return collectBikeConfigs[_gameNb].challengeTitle;
    }

    public bool GetIsFullAds()
    {
        return collectBikeConfigs[LevelsManager.gameNb].isFullAds;
    }
}
