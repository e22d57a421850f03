/*
 * Sends the UI's requests for a challenge's objective lines and title to the component that holds
 * the configs for the current game mode. Both methods take the object from gcs at
 * LevelsManager.getLevelNb(), choose the component by LevelsManager.gameType, and pass challengeNb
 * straight through. RACE and PUMP_AND_TRACK both go to Races, which tells the two apart by itself.
 */
using UnityEngine;

public class ChallengeConfigsToUIWrapper : MonoBehaviour
{
  /// <summary>
  /// Indexed by LevelsManager.getLevelNb(). Each entry must carry the component for whichever mode
  /// may be active, or GetComponent yields null and the call throws.
  /// </summary>
  public Transform[] gcs;

  public string[] GetObjectives(int challengeNb)
  {
    switch (LevelsManager.gameType)
    {
      case GAME_TYPE.COLLECT_BIKE_LETTERS:
        return gcs[LevelsManager.getLevelNb()].GetComponent<CollectBike>().GetObjectives(challengeNb);
      case GAME_TYPE.FREESTYLE_POINTS:
        return gcs[LevelsManager.getLevelNb()].GetComponent<Freestyle>().GetObjectives(challengeNb);
      case GAME_TYPE.FREESTYLE_TRICKS:
        return gcs[LevelsManager.getLevelNb()].GetComponent<TricksList>().GetObjectives(challengeNb);
      case GAME_TYPE.PUMP_AND_TRACK:
        // For race modes these calls leave LevelsManager.gameNb as it was.
        return gcs[LevelsManager.getLevelNb()].GetComponent<Races>().GetObjectives(challengeNb);
      case GAME_TYPE.RACE:
        return gcs[LevelsManager.getLevelNb()].GetComponent<Races>().GetObjectives(challengeNb);
      default:
        // An unknown mode still returns three slots, the same shape the other branches return.
        return new string[] { string.Empty, string.Empty, string.Empty };
    }
  }

  public string getChallengeTitle(int challengeNb)
  {
    var t = string.Empty;

    switch (LevelsManager.gameType)
    {
      case GAME_TYPE.COLLECT_BIKE_LETTERS:
        t = gcs[LevelsManager.getLevelNb()].GetComponent<CollectBike>().GetTitle(challengeNb);
        break;
      case GAME_TYPE.FREESTYLE_POINTS:
        t = gcs[LevelsManager.getLevelNb()].GetComponent<Freestyle>().GetTitle(challengeNb);
        break;
      case GAME_TYPE.FREESTYLE_TRICKS:
        t = gcs[LevelsManager.getLevelNb()].GetComponent<TricksList>().GetTitle(challengeNb);
        break;
      case GAME_TYPE.PUMP_AND_TRACK:
        t = gcs[LevelsManager.getLevelNb()].GetComponent<Races>().GetTitle(challengeNb);
        break;
      case GAME_TYPE.RACE:
        t = gcs[LevelsManager.getLevelNb()].GetComponent<Races>().GetTitle(challengeNb);
        break;
      default:
        t = string.Empty;
        break;
    }

    // The title is framed in every case, so an unmatched mode gives "---  ---" rather than an
    // empty string.
    return "--- " + t + " ---";
  }

}
