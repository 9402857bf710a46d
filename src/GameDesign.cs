using UnityEngine;

/// <summary>
/// Level script on "Scripts": the marines seated in the vehicle, shown one by one as they board,
/// and the level's end panels.
/// </summary>
public class GameDesign : MonoBehaviour
{
    public GameObject[] MarinesToEnterAndExitTheVehicle;
    public GameObject[] MarinesToEnterAndExitTheVehicle2;
    public GameObject LevelCompletePanel;
    public GameObject LevelFailPanel;

    /// <summary>Sends the waiting marines to the stopped vehicle.</summary>
    public void MarinesToVehicle()
    {
        ArmForceBehavior.isOnStop = true;
    }
    /// <summary>Unloads at the camp and completes the level.</summary>
    public void MarinesToCamp()
    {
        for (int i = 0; i < MarinesToEnterAndExitTheVehicle.Length; i++)
        {
            MarinesToEnterAndExitTheVehicle[i].SetActive(false);
            MarinesToEnterAndExitTheVehicle2[i].SetActive(false);
        }
        LevelCompletePanel.SetActive(true);
    }
    public void LevelFail()
    {
        LevelFailPanel.SetActive(true);
    }
}
