/*
 * Enumerations for dialog show and close animations, icon kinds, resize edges and corners, outline
 * and text effects, theme image sets and notification stacking direction.
 */
namespace UI.Dialogs
{
    /// <summary>
    /// Members are numbered from zero in declared order, so default(eShowAnimation) is
    /// SlideIn_Left, not None (which is 6).
    /// </summary>
    public enum eShowAnimation
    {
        SlideIn_Left,
        SlideIn_Right,
        SlideIn_Top,
        SlideIn_Bottom,
        FadeIn,
        Grow,
        None
    }

    public enum eCloseAnimation
    {
        SlideOut_Left,
        SlideOut_Right,
        SlideOut_Top,
        SlideOut_Bottom,
        FadeOut,
        Shrink,
        None
    }

    /// <summary>
    /// Here None comes first, so default(eIconType) is None.
    /// </summary>
    public enum eIconType
    {
        None,
        Information,
        Question,
        Warning,
        Custom
    }

    public enum eResizeDirection
    {
        Left,
        Right,
        Bottom
    };

    public enum eResizeListenerType
    {
        Left,
        Right,
        Bottom,
        BottomLeft,
        BottomRight
    };

    public enum eOutlineMode
    {

        Shadow,
        Glow,
        None
    }

    public enum eTextEffect
    {
        None,
        Shadowed,
        Outline
    }
    public enum eThemeImageSet
    {
        RoundedEdges,
        SharpEdges,
        NoImages,
        Fantasy,
        SciFi,
        Angular,
        Custom,
    }

    public enum eNotificationDirection
    {
        TopDown,
        BottomUp,
    }
}
