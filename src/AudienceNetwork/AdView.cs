using UnityEngine;
using AudienceNetwork;

namespace AudienceNetwork
{
  /// <summary>
  /// The delegate for the AdViewDidLoad and AdViewDidClick events.
  /// </summary>
  public delegate void FBAdViewBridgeCallback();

  /// <summary>
  /// The delegate for the AdViewDidFailWithError event.
  /// </summary>
  public delegate void FBAdViewBridgeErrorCallback(string error);

  /// <summary>
  /// The type of callback passed by Unity to the iOS plugin layer when
  /// initValue is invoked.
  /// </summary>
  internal delegate void FBAdViewBridgeExternalCallback(int uniqueId);

  /// <summary>
  /// The type of error callback passed by Unity to the iOS plugin layer when
  /// initValue is invoked.
  /// </summary>
  internal delegate void FBAdViewBridgeErrorExternalCallback(int uniqueId, string error);
}
