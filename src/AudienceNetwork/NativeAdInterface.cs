/*
 * Delegate types for native ad callbacks. The public ones report load, error and validation
 * results; the internal ones also carry a uniqueId.
 */
using UnityEngine;
using AudienceNetwork;

namespace AudienceNetwork
{
  public delegate void FBNativeAdHandlerValidationCallback(bool success);

  public delegate void FBNativeAdBridgeCallback();

  public delegate void FBNativeAdBridgeErrorCallback(string error);

  internal delegate void FBNativeAdBridgeExternalCallback(int uniqueId);

  internal delegate void FBNativeAdBridgeErrorExternalCallback(int uniqueId, string error);

}
