// Stand-ins for three outside assets that src/ calls: the ad service
// (UnityEngine.Advertisements.Advertisement: no ad is ever ready), the dialog asset's Dialog, and
// the DorviRo 2D filters' colour-matrix filter (a renderer's part: held, not drawn).
using System.Collections.Generic;
using UnityEngine;

namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        public static string gameId { get; private set; }
        public static void Initialize(string gameId) { Advertisement.gameId = gameId; }
        public static bool IsReady() { return false; }
        public static void Show() { }
    }
}

/// <summary>Open shows the dialog's window (the objects under it), Close hides it; the Dialog's own object stays active.</summary>
public class Dialog : MonoBehaviour
{
    public void Open() { Show(true); }
    public void Close() { Show(false); }

    void Show(bool shown)
    {
        for (int i = 0; i < transform.childCount; i++) transform.GetChild(i).gameObject.SetActive(shown);
    }
}

namespace DorviRo.Filters2D
{
    public enum ColorMatrixAdjustmentType { TINT }

    [System.Serializable]
    public class ColorMatrixFilterAdjustment
    {
        public ColorMatrixAdjustmentType type;
        public Color colorValue;
        public ColorMatrixFilterAdjustment Clone() { return (ColorMatrixFilterAdjustment)MemberwiseClone(); }
    }

    public class ColorMatrixFilter : MonoBehaviour
    {
        public List<ColorMatrixFilterAdjustment> adjustments = new List<ColorMatrixFilterAdjustment>();
    }
}
