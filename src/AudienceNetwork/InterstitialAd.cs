using UnityEngine;
using AudienceNetwork;


namespace AudienceNetwork
{
  /// <summary>
  /// The delegate for the InterstitialAdDidLoad event.
  /// </summary>
  public delegate void FBInterstitialAdBridgeCallback();

  /// <summary>
  /// The delegate for the InterstitialAd error events,
  /// i.e. InterstitialAdDidFailWithError.
  /// </summary>
  public delegate void FBInterstitialAdBridgeErrorCallback(string error);

  /// <summary>
  /// The type of callback passed by Unity to the iOS plugin layer when
  /// initValue is invoked.
  /// </summary>
  internal delegate void FBInterstitialAdBridgeExternalCallback(int uniqueId);

  /// <summary>
  /// The type of error callback passed by Unity to the iOS plugin layer when
  /// initValue is invoked.
  /// </summary>
  internal delegate void FBInterstitialAdBridgeErrorExternalCallback(int uniqueId, string error);

}
