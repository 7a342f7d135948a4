/*
 * Wraps Android alert dialogs and the rate-the-app prompt. Alert and Confirm remember their button
 * labels and a handler. The button-click event matches the clicked label back to its index and
 * calls that handler. Only one dialog's handler is held at a time. Rating counters are stored in
 * encrypted prefs and cached after the first read.
 */
using System;
using Prime31;
using Spine;
using UnityEngine;

public class DialogWrapper
{
	/// <summary>
	/// Shared by all dialogs. Each new Alert, Confirm or RatePopup replaces the pending handler.
	/// </summary>
	private static Action<int> handler;
	private static string[] buttons;

	static DialogWrapper()
	{
    EtceteraAndroidManager.alertButtonClickedEvent += HandleAlertButtonClickedEvent;
    EtceteraAndroidManager.askForReviewDontAskAgainEvent += () => { dontRate = true; };
    EtceteraAndroidManager.askForReviewWillOpenMarketEvent += () => { BackBone.rated = true; };
    EtceteraAndroid.setAlertDialogTheme(5);
	}

	public static void Alert(string title, string message, string button, Action<int> handler = null)
	{
    DialogWrapper.handler = handler;
    buttons = new string[] { button };
		EtceteraAndroid.showAlert(title, message, button);
	}

  public static void Confirm(string title, string message, string buttonYes, string buttonNo, Action<int> handler = null)
  {
    DialogWrapper.handler = handler;
    buttons = new string[] { buttonYes, buttonNo };
    EtceteraAndroid.showAlert(title, message, buttonYes, buttonNo);
  }

  /// <summary>
  /// The label is mapped to its index. If two buttons have the same label, the first one wins. A
  /// label that is not listed calls nothing.
  /// </summary>
  static void HandleAlertButtonClickedEvent(string label)
  {
    for (int i = 0; i < buttons.Length; i++)
    {
      if (buttons[i] == label)
      {
        if (handler != null)
          handler(i);
        
        return;
      }
    }
  }

  private static int? _rateCount;
  public static int rateCount
  {
    get { if (_rateCount == null) _rateCount = EncryptedPlayerPrefs.GetInt("rate_count", 0); return (int)_rateCount; }
    set { EncryptedPlayerPrefs.SetInt("rate_count", value); _rateCount = value; }
  }

  private static bool? _dontRate;
  public static bool dontRate
  {
    get { if (_dontRate == null) _dontRate = EncryptedPlayerPrefs.GetInt("dont_rate", 0) == 1; return (bool)_dontRate; }
    set { EncryptedPlayerPrefs.SetInt("dont_rate", value ? 1 : 0); _dontRate = value; }
  }

  public static int rateCountToday
  {
    // The key includes the year and the day of the year, so the count starts again at 0 each day.
    get { return EncryptedPlayerPrefs.GetInt("rate_count_"+System.DateTime.Now.Year+"_"+System.DateTime.Now.DayOfYear, 0); }
    set { EncryptedPlayerPrefs.SetInt("rate_count_"+System.DateTime.Now.Year+"_"+System.DateTime.Now.DayOfYear, value); }
  }

  /// <summary>
  /// For example, calls 1 to 49 only raise rateCount. From 50 to 499, the prompt shows only on the
  /// call where today's count reaches exactly 15. At 500 or more, rateCount goes back to 0 and the
  /// prompt shows.
  /// </summary>
  public static bool RatePopup()
  {
    if (dontRate)
      return false;

    if (BackBone.rated)
      return false;

    rateCount++;
    if (rateCount < 50)
    {
      return false;
    }

    rateCountToday++;

    if (rateCount < 500)
    {
      if (rateCountToday != 15)
      {
        return false;
      }
    }
    else
    {
      rateCount = 0;
    }

    // Index 0 opens the rating, and index 2 turns off further prompts for good.
    handler = (id) => {

      if (id == 0)
      {
        BackBone.RateApp();
      }

      if (id == 2)
      {
        dontRate = true;
      }
      
    };

    EtceteraAndroid.askForReviewNow(BackBone.settings.rateTitle, BackBone.settings.rateDescription, false);
    return true;
  }
}
