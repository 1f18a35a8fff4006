using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Class the implements the mission information window in the armory.
/// </summary>
public class MissionPopup : MonoBehaviour, IPane
{
    #region Members

    public MissionArmory Armory;

    public MenuController controller;

    /// <summary>
    /// The background
    /// </summary>
    public GameObject Popup, fade;

    /// <summary>
    /// Texts of valuables.
    /// </summary>
    public TextMesh NormalCoins, GoldCoins;

    /// <summary>
    /// Texts of mission.
    /// </summary>
    public TextMesh Name, Desc, ConditionToWin;

    /// <summary>
    /// The mission difficulty skulls.
    /// </summary>
    public GameObject EasySkull, MediumSkull, HardSkull;

    /// <summary>
    /// String that contain the mission description.
    /// </summary>
    private string descyption = string.Empty;

    /// <summary>
    /// The audio sources
    /// </summary>
    public AudioSource TypeWriterAudio, ShowHideAudio;

    #endregion Members

    #region Methods


    /// <summary>
    /// Plays the mission.
    /// </summary>
    public void Play()
    {
        controller.ShowMissionArmory();
    }

    /// <summary>
    /// Sets the information.
    /// </summary>
    /// <param name="name">Name of mission.</param>
    /// <param name="desc">Mission description.</param>
    /// <param name="condition">Goald to win the mission.</param>
    /// <param name="NormalCoinss">Normal coins reward.</param>
    /// <param name="goldcoins">Gold coins reward.</param>
    public void SetInfo( string name, string desc, string condition, int NormalCoinss, int goldcoins, GameDifficultyEnum diff, int ID, int IDTxt)
    {
        Name.text = "Mission: " + name;
        descyption = desc;
        ConditionToWin.text = condition;
        MissionData.MissionToRun = ID;
        MissionData.MissionToRuntxt = IDTxt;
        MissionData.GameDifficultyToRun = diff;

        NormalCoins.text = "x" + NormalCoinss.ToString();
        GoldCoins.text = "x" + goldcoins.ToString();

        // All three skulls are cleared first, so a difficulty outside the three cases shows none.
        // Otherwise the count is cumulative: Easy shows 1, Medium 2, Hard 3.
        EasySkull.SetActive(false);
        MediumSkull.SetActive(false);
        HardSkull.SetActive(false);
        switch (diff)
        {
            case GameDifficultyEnum.Hard: HardSkull.SetActive(true); MediumSkull.SetActive(true); EasySkull.SetActive(true); break;
            case GameDifficultyEnum.Medium: MediumSkull.SetActive(true); EasySkull.SetActive(true); break;
            case GameDifficultyEnum.Easy: EasySkull.SetActive(true); break;
        }
    }

    /// <summary>
    /// Hides the window.
    /// </summary>
    /// <returns>
    /// The window.
    /// </returns>
    public float Hide()
    {
        iTween.MoveTo(Popup, iTween.Hash("position", new Vector3(0, -1000, 0), "time", 1f));
        StopCoroutine("TypeWriter");
        // Deactivates the object after the 1-second slide-out, even though the method returns 0.5.
        Invoke("OffGameObject", 1f);
        TypeWriterAudio.Stop();
		ShowHideAudio.Play();

        return 0.5f;
    }

    /// <summary>
    /// Shows the window.
    /// </summary>
    /// <returns>
    /// The window.
    /// </returns>
    public float Show()
    {
        if (MenuController.IsTutorial)
        {
            // Moves the tutorial on to its page for this popup.
            MenuController.TutorialPage = 12;
        }

        iTween.MoveTo(Popup, iTween.Hash("position", new Vector3(0, 0, 0), "time", 1f));
        // A Hide less than a second ago would still switch the object off.
        CancelInvoke("OffGameObject");
        gameObject.SetActive(true);
        // Stopped before restarting so the description always retypes from the beginning.
        StopCoroutine("TypeWriter");
        this.StartCoroutine("TypeWriter");
		ShowHideAudio.Play();

        return 1f;
    }

    public void X()
    {
        controller.HideCurrent();
    }

    #endregion Methods


    IEnumerator TypeWriter()
{
    // With sound off the clip still plays, but at zero volume.
    if (!Global.SoundVolume)
    {
        TypeWriterAudio.volume = 0;
    }
    else
    {
        TypeWriterAudio.volume = 1;
    }
    TypeWriterAudio.Play();
    Desc.text = string.Empty;
    char[] chars = descyption.ToCharArray();
    for (int i = 0; i < chars.Length; i++)
    {
        // A '/' in the description becomes a line break.
        if(chars[i] =='/')
        {
            Desc.text += "\n";
        }
        else Desc.text += chars[i];
        // Each character takes one frame, and a space waits 0.1 s instead. For example, "Go
        // now/Run" takes 9 frames plus one 0.1 s pause.
        if (chars[i] == ' ') yield return new WaitForSeconds(0.1f);
        else yield return null;
    }
    TypeWriterAudio.Stop();
}

    #region Private Methods

    /// <summary>
    /// Helper function to turn off the object.
    /// </summary>
    private void OffGameObject()
    {
        gameObject.SetActive( false );
    }

    #endregion
}
