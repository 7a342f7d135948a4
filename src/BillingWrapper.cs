/*
 * Handles Google Play in-app billing. It records each owned product as an encrypted "purchased_"
 * flag and turns ads off when the remove-ads product is owned. A purchase result goes to the
 * single stored handler, and a later call replaces it.
 */
using System;
using Prime31;
using Spine;

public class BillingWrapper
{
  public static Action<string, bool> handler;

  public static void Init()
  {
    GoogleIAB.init(BackBone.settings.androidApiKey);
    // Inventory is queried only after billing is reported as supported, and only for the
    // remove-ads product.
    GoogleIABManager.billingSupportedEvent += () => {
      GoogleIAB.queryInventory(new string[] {
        BackBone.settings.removeAds
      });
    };

    GoogleIABManager.purchaseSucceededEvent += (obj) =>
    {
      EncryptedPlayerPrefs.SetInt("purchased_"+obj.productId, 1);
      handler(obj.productId, true);
    };

    GoogleIABManager.purchaseFailedEvent += (arg1, arg2) =>
    {
      handler(null, false);
    };

    // Each product in the inventory is stored as purchased. Owning the remove-ads product sets
    // BackBone.adsDisabled.
    GoogleIABManager.queryInventorySucceededEvent += (arg1, arg2) =>
    {
      for (int i = 0; i < arg1.Count; i++)
      {
        EncryptedPlayerPrefs.SetInt("purchased_"+arg1[i].productId, 1);
        if (arg1[i].productId == BackBone.settings.removeAds && !BackBone.adsDisabled)
          BackBone.adsDisabled = true;
      }
    };
  }

  public static void Purchase(string product, bool consumable, Action<string, bool> handler)
  {
    BillingWrapper.handler = handler;
    GoogleIAB.purchaseProduct(product);
  }

  public static void Restore(Action<string, bool> handler)
  {
    BillingWrapper.handler = handler;
  }

}
