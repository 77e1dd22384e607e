// Stand-in for TouchKit (touch gesture recognizers, headless). Touches come from the host
// (TouchKit.SetTouch), and show in Input's touches too; updateTouches hands them to the recognizers,
// highest zIndex first.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum TKGestureRecognizerState {
    Possible,
    Began,
    FailedOrEnded,
    RecognizedAndStillRecognizing
}

/// <summary>A screen rectangle in points (pixels here: the design resolution is the screen).</summary>
public struct TKRect {
    public float x;
    public float y;
    public float width;
    public float height;

    public TKRect(float x, float y, float width, float height) {
        this.x = x;
        this.y = y;
        this.width = width;
        this.height = height;
    }

    public bool contains(Vector2 point) {
        return point.x >= x && point.x <= x + width && point.y >= y && point.y <= y + height;
    }
}

public class TKTouch {
    public readonly int fingerId;
    public Vector2 position;
    public TouchPhase phase;

    public TKTouch(int fingerId) {
        this.fingerId = fingerId;
    }
}

public abstract class TKAbstractGestureRecognizer : IComparable<TKAbstractGestureRecognizer> {
    TKGestureRecognizerState _state = TKGestureRecognizerState.Possible;

    public bool enabled = true;
    public TKRect? boundaryFrame;
    public int zIndex;
    protected List<TKTouch> _trackingTouches = new List<TKTouch>();
    protected bool alwaysSendTouchesMoved;

    /// <summary>Setting RecognizedAndStillRecognizing fires the recognizer's event.</summary>
    public TKGestureRecognizerState state {
        get { return _state; }
        set {
            _state = value;
            if (value == TKGestureRecognizerState.RecognizedAndStillRecognizing) fireRecognizedEvent();
        }
    }

    internal virtual bool touchesBegan(List<TKTouch> touches) {
        return false;
    }

    internal virtual void touchesMoved(List<TKTouch> touches) {
    }

    internal virtual void touchesEnded(List<TKTouch> touches) {
    }

    internal abstract void fireRecognizedEvent();

    internal virtual void reset() {
        _state = TKGestureRecognizerState.Possible;
        _trackingTouches.Clear();
    }

    /// <summary>The mean position of the tracked touches (zero when none is tracked).</summary>
    public Vector2 touchLocation() {
        if (_trackingTouches.Count == 0) return Vector2.zero;
        float x = 0f, y = 0f;
        foreach (TKTouch touch in _trackingTouches) {
            x += touch.position.x;
            y += touch.position.y;
        }
        return new Vector2(x / _trackingTouches.Count, y / _trackingTouches.Count);
    }

    public int CompareTo(TKAbstractGestureRecognizer other) {
        return other.zIndex.CompareTo(zIndex);
    }

    internal void recognizeTouches(List<TKTouch> touches) {
        if (!enabled) return;
        List<TKTouch> began = touches.FindAll(t => t.phase == TouchPhase.Began
            && (!boundaryFrame.HasValue || boundaryFrame.Value.contains(t.position)));
        if (began.Count > 0) touchesBegan(began);

        List<TKTouch> moved = touches.FindAll(t => (t.phase == TouchPhase.Moved || t.phase == TouchPhase.Stationary) && _trackingTouches.Contains(t));
        if (moved.Count > 0 && (alwaysSendTouchesMoved || state == TKGestureRecognizerState.Began
            || state == TKGestureRecognizerState.RecognizedAndStillRecognizing)) touchesMoved(moved);

        List<TKTouch> ended = touches.FindAll(t => (t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled) && _trackingTouches.Contains(t));
        if (ended.Count > 0) {
            touchesEnded(ended);
            foreach (TKTouch touch in ended) _trackingTouches.Remove(touch);
        }
        if (state == TKGestureRecognizerState.FailedOrEnded) reset();
    }
}

/// <summary>Recognizes numberOfTapsRequired short touches that stay within a small distance.</summary>
public class TKTapRecognizer : TKAbstractGestureRecognizer {
    readonly float maxDurationForTapConsideration = 0.5f;
    readonly float maxDeltaMovementForTapConsiderationCm = 1f;
    float touchBeganTime;
    Vector2 touchBeganPosition;
    float lastTapTime;
    int tapsDone;

    public int numberOfTapsRequired = 1;

    public event Action<TKTapRecognizer> gestureRecognizedEvent;

    public TKTapRecognizer() {
    }

    public TKTapRecognizer(float maxDurationForTapConsideration, float maxDeltaMovementForTapConsiderationCm) {
        this.maxDurationForTapConsideration = maxDurationForTapConsideration;
        this.maxDeltaMovementForTapConsiderationCm = maxDeltaMovementForTapConsiderationCm;
    }

    internal override void fireRecognizedEvent() {
        if (gestureRecognizedEvent != null) gestureRecognizedEvent(this);
    }

    internal override bool touchesBegan(List<TKTouch> touches) {
        if (state != TKGestureRecognizerState.Possible) return false;
        if (Time.time - lastTapTime > maxDurationForTapConsideration) tapsDone = 0;
        _trackingTouches.Add(touches[0]);
        touchBeganTime = Time.time;
        touchBeganPosition = touches[0].position;
        state = TKGestureRecognizerState.Began;
        return true;
    }

    internal override void touchesMoved(List<TKTouch> touches) {
        if (Vector2.Distance(touches[0].position, touchBeganPosition) / TouchKit.instance.ScreenPixelsPerCm > maxDeltaMovementForTapConsiderationCm) {
            tapsDone = 0;
            state = TKGestureRecognizerState.FailedOrEnded;
        }
    }

    internal override void touchesEnded(List<TKTouch> touches) {
        if (state == TKGestureRecognizerState.Began && Time.time - touchBeganTime <= maxDurationForTapConsideration) {
            tapsDone++;
            lastTapTime = Time.time;
            if (tapsDone >= numberOfTapsRequired) {
                tapsDone = 0;
                state = TKGestureRecognizerState.RecognizedAndStillRecognizing;
            }
        }
        state = TKGestureRecognizerState.FailedOrEnded;
    }
}

/// <summary>Holds the recognizers and hands them the host's touches each frame.</summary>
public class TouchKit : MonoBehaviour {
    static TouchKit _instance;

    readonly List<TKAbstractGestureRecognizer> gestureRecognizers = new List<TKAbstractGestureRecognizer>();
    readonly List<TKTouch> touches = new List<TKTouch>();

    public bool shouldAutoUpdateTouches = true;
    public Vector2 designTimeResolution;

    public static TouchKit instance {
        get {
            if (_instance == null) {
                _instance = FindObjectOfType<TouchKit>();
                if (_instance == null) _instance = new GameObject("TouchKit").AddComponent<TouchKit>();
            }
            return _instance;
        }
    }

    public float ScreenPixelsPerCm {
        get { return (Screen.dpi > 0f ? Screen.dpi : 72f) / 2.54f; }
    }

    /// <summary>Host input: puts a finger down (Began), moves it (Moved) or lifts it (Ended/Canceled).</summary>
    internal static void SetTouch(int fingerId, Vector2 position, TouchPhase phase) {
        TKTouch touch = instance.touches.Find(t => t.fingerId == fingerId);
        if (touch == null) {
            touch = new TKTouch(fingerId);
            instance.touches.Add(touch);
        }
        touch.position = position;
        touch.phase = phase;
        ShowInInput();
    }

    /// <summary>The fingers on the screen show in Input's touches too, as on a device.</summary>
    static void ShowInInput() =>
        Input.SetTouches(instance.touches.ConvertAll(t => new Touch { fingerId = t.fingerId, position = t.position, phase = t.phase }).ToArray());

    void Update() {
        if (shouldAutoUpdateTouches) updateTouches();
    }

    public static void addGestureRecognizer(TKAbstractGestureRecognizer recognizer) {
        instance.gestureRecognizers.Add(recognizer);
        instance.gestureRecognizers.Sort();
    }

    public static void removeGestureRecognizer(TKAbstractGestureRecognizer recognizer) {
        instance.gestureRecognizers.Remove(recognizer);
    }

    public static void removeAllGestureRecognizers() {
        instance.gestureRecognizers.Clear();
    }

    /// <summary>
    /// Hands the current touches to every recognizer; then a finished touch is dropped and a
    /// began or moved one becomes stationary until the host changes it.
    /// </summary>
    public static void updateTouches() {
        // Touches here come only from what the host passes to SetTouch, whereas TouchKit itself
        // reads the device's touches (or the mouse in the editor) each frame.
        List<TKTouch> touches = instance.touches;
        if (touches.Count == 0) return;
        foreach (TKAbstractGestureRecognizer recognizer in instance.gestureRecognizers.ToArray()) {
            recognizer.recognizeTouches(touches);
        }
        touches.RemoveAll(t => t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled);
        foreach (TKTouch touch in touches) touch.phase = TouchPhase.Stationary;
        ShowInInput();
    }
}
