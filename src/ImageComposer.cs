/*
 * Builds the share image: a copy of the original texture with the last and highest scores drawn
 * from digit sprites. Start puts this method and the link and message providers into
 * TwitterWrapper.
 */
using UnityEngine;
using Spine;

public class ImageComposer : BaseClass
{
  public static ImageComposer instance;
  public Texture2D original;
  public Sprite[] digits;

  // Use this for initialization
  void Start()
  {
    instance = this;
    TwitterWrapper.GetImage = GetImage;
    TwitterWrapper.GetLink = () => "https://play.google.com/store/apps/details?id=" + BackBone.settings.bundle;
    TwitterWrapper.GetMessage = () => "I scored " + VarManager.lookup["score"].lastValue + "!";
  }

  public Texture2D GetImage()
  {
    Texture2D result = new Texture2D(original.width, original.height, TextureFormat.ARGB32, false);

    // The original texture is copied, not changed, so each call starts from a clean background.
    result.SetPixels(original.GetPixels());

    int v = VarManager.lookup["score"].lastValue;
    string s = v.ToString();
    for (int i=0; i<s.Length; i++)
    {
      // The digits are centred on x = 228 with a width of 25 each. For the score 123: 228 - 37.5 +
      // 25i gives 190.5, 215.5 and 240.5, which become 190, 215 and 240 in AddDigit.
      AddDigit(result, digits[int.Parse(s[i].ToString())].texture, 
        new Vector2(228f - s.Length*25f/2f + 25f*i, 50f));
    }

    v = VarManager.lookup["score"].highestValue;
    s = v.ToString();
    for (int i=0; i<s.Length; i++)
    {
      AddDigit(result, digits[int.Parse(s[i].ToString())].texture, 
        new Vector2(565f - s.Length*25f/2f + 25f*i, 50f));
    }

    result.Apply();

    return result;
  }

  public void AddDigit(Texture2D tex, Texture2D digit, Vector2 pos)
  {
    // Reads the background block that is exactly the digit's size, so bkg and d line up pixel by
    // pixel.
    Color[] bkg = tex.GetPixels((int)pos.x, (int)pos.y, digit.width, digit.height);
    Color[] blend = new Color[bkg.Length];

    Color[] d = digit.GetPixels();
    for (int i = 0; i < bkg.Length; i++)
    {
      // Blends by the digit's alpha: 0 keeps the background, 1 takes the digit's colour.
      blend[i] = Color.Lerp(bkg[i], d[i], d[i].a);
    }
    tex.SetPixels((int)pos.x, (int)pos.y, digit.width, digit.height, blend);
    tex.Apply(false);
  }

}
