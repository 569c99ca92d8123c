// Stand-in for 2D Toolkit (tk2d), the sprite, text and UI asset the game's scripts use, so they
// run here without it. Each keeps what it is given; nothing is drawn.
using System;
using UnityEngine;

public class tk2dSpriteCollectionData : UnityEngine.Object
{
}

public class tk2dBaseSprite : MonoBehaviour
{
    public tk2dSpriteCollectionData collection { get; private set; }
    public string spriteName { get; private set; }

    public void SetSprite(tk2dSpriteCollectionData newCollection, string newSpriteName)
    {
        collection = newCollection;
        spriteName = newSpriteName;
    }
}

public class tk2dSprite : tk2dBaseSprite
{
    public Color color;
}

public class tk2dTextMesh : MonoBehaviour
{
    public string text = "";

    /// <summary>
    /// tk2d rebuilds the mesh here; there is no mesh, the text shows as it is set.
    /// </summary>
    public void Commit()
    {
    }
}

/// <summary>
/// A clickable item; a click raises OnDown, OnUp and OnClick in that order.
/// </summary>
public class tk2dUIItem : MonoBehaviour
{
    public event Action OnDown;
    public event Action OnUp;
    public event Action OnClick;

    /// <summary>
    /// The host's click; a disabled button on the same object takes none.
    /// </summary>
    public void Click()
    {
        tk2dSpriteButton button = GetComponent<tk2dSpriteButton>();
        if (button && button.ButtonState == tk2dSpriteButton.eButtonState.kDisabled) return;
        OnDown?.Invoke();
        OnUp?.Invoke();
        OnClick?.Invoke();
    }
}

public class tk2dSpriteButton : MonoBehaviour
{
    public enum eButtonState
    {
        kNormal,
        kDisabled
    }

    public eButtonState ButtonState;
}

/// <summary>
/// A text field: shows its text in its text mesh and says when the text changes.
/// </summary>
public class tk2dUITextInput : MonoBehaviour
{
    private string text = "";

    public tk2dTextMesh inputLabel;
    public string emptyDisplayText;

    public event Action OnTextChange;

    public string Text
    {
        get { return text; }
        set
        {
            if (text == value) return;
            text = value;
            inputLabel.text = value;
            OnTextChange?.Invoke();
        }
    }
}

public class tk2dUIProgressBar : MonoBehaviour
{
    private float value;

    /// <summary>
    /// Kept between 0 and 1.
    /// </summary>
    public float Value
    {
        get { return value; }
        set { this.value = Math.Clamp(value, 0, 1); }
    }
}
