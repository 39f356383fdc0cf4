// Stand-in for LeanTween (LeanTween, LTDescr, LeanTweenType): linear tweens run in the engine frame loop.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum LeanTweenType
{
    linear,
    easeInQuad,
    easeOutQuad,
    easeInOutQuad,
    easeInSine,
    easeOutSine,
    easeInOutSine,
    easeOutExpo,
    easeInBack,
    easeOutBack,
    easeOutElastic
}

/// <summary>One tween. Every ease is linear; loops (ping-pong, clamp) run until cancelled.</summary>
public class LTDescr
{
    private static int lastId;

    public Action onComplete;
    public readonly int uniqueId = ++lastId;

    internal GameObject target;
    internal float time;
    internal float passed;
    internal bool paused;
    internal bool removed;
    internal Func<Action<float>> init;
    internal Action<float> apply;
    internal Action<float> onUpdate;
    internal bool orientToPath;
    private Action<object> onCompleteObject;
    private object onCompleteParam;
    private bool ignoreTimeScale;
    private bool pingPong;
    private bool clamp;

    public LTDescr setEase(LeanTweenType ease) => this;

    public LTDescr setOnComplete(Action callback)
    {
        onComplete = callback;
        return this;
    }

    public LTDescr setOnComplete(Action<object> callback)
    {
        onCompleteObject = callback;
        return this;
    }

    public LTDescr setOnCompleteParam(object param)
    {
        onCompleteParam = param;
        return this;
    }

    public LTDescr setOnUpdate(Action<float> callback)
    {
        onUpdate = callback;
        return this;
    }

    public LTDescr setLoopPingPong()
    {
        pingPong = true;
        return this;
    }

    public LTDescr setLoopClamp()
    {
        clamp = true;
        return this;
    }

    public LTDescr setIgnoreTimeScale(bool ignore)
    {
        ignoreTimeScale = ignore;
        return this;
    }

    public LTDescr setOrientToPath(bool orient)
    {
        orientToPath = orient;
        return this;
    }

    /// <summary>Advances one frame; true when the tween has ended (it is then at its end value).</summary>
    internal bool Step()
    {
        if (apply == null)
        {
            apply = init();
        }
        passed += ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
        float ratio = time > 0f ? passed / time : 1f;
        if (pingPong)
        {
            ratio %= 2f;
            apply(ratio <= 1f ? ratio : 2f - ratio);
            return false;
        }
        if (clamp)
        {
            apply(ratio % 1f);
            return false;
        }
        apply(Math.Min(ratio, 1f));
        return ratio >= 1f;
    }

    internal void Complete()
    {
        if (onComplete != null)
        {
            onComplete();
        }
        else if (onCompleteObject != null)
        {
            onCompleteObject(onCompleteParam);
        }
    }
}

/// <summary>Starts tweens on GameObjects; the start values are read on the tween's first frame.</summary>
public class LeanTween
{
    private static readonly List<LTDescr> tweens = new List<LTDescr>();

    static LeanTween()
    {
        EngineLoop.TweenUpdate += Update;
        EngineLoop.Resetting += () => tweens.Clear();
    }

    public static LTDescr move(GameObject go, Vector3 to, float time)
    {
        Transform t = go.transform;
        return Vec(go, time, () => t.position, v => t.position = v, to, false);
    }

    public static LTDescr move(RectTransform rect, Vector3 to, float time)
    {
        // Tweens anchoredPosition only, so z is ignored, unlike LeanTween, which moves
        // anchoredPosition3D with z included.
        return Vec(rect.gameObject, time, () => rect.anchoredPosition, v => rect.anchoredPosition = v, to, false);
    }

    /// <summary>A bezier path in groups of four (start, control, control, end): it moves through the groups' ends.</summary>
    public static LTDescr move(GameObject go, Vector3[] path, float time)
    {
        // Control points are dropped and the object goes in straight lines between group ends,
        // unlike LeanTween, which follows the bezier curves.
        List<Vector3> points = new List<Vector3>();
        for (int i = 0; i < path.Length; i++)
        {
            if (i % 4 == 0 || i % 4 == 3)
            {
                points.Add(path[i]);
            }
        }
        return Path(go, points, time);
    }

    /// <summary>A spline whose first and last points are control points: it moves through the others.</summary>
    public static LTDescr moveSpline(GameObject go, Vector3[] path, float time)
    {
        // Goes in straight lines through the inner points, unlike LeanTween, whose spline curves
        // through them.
        List<Vector3> points = new List<Vector3>(path);
        if (points.Count > 2)
        {
            points.RemoveAt(points.Count - 1);
            points.RemoveAt(0);
        }
        return Path(go, points, time);
    }

    public static LTDescr moveLocal(GameObject go, Vector3 to, float time)
    {
        Transform t = go.transform;
        return Vec(go, time, () => t.localPosition, v => t.localPosition = v, to, false);
    }

    public static LTDescr moveX(GameObject go, float to, float time) => Axis(go, 0, to, time, false);
    public static LTDescr moveY(GameObject go, float to, float time) => Axis(go, 1, to, time, false);
    public static LTDescr moveZ(GameObject go, float to, float time) => Axis(go, 2, to, time, false);
    public static LTDescr moveLocalX(GameObject go, float to, float time) => Axis(go, 0, to, time, true);
    public static LTDescr moveLocalY(GameObject go, float to, float time) => Axis(go, 1, to, time, true);
    public static LTDescr moveLocalZ(GameObject go, float to, float time) => Axis(go, 2, to, time, true);

    public static LTDescr scale(GameObject go, Vector3 to, float time)
    {
        Transform t = go.transform;
        return Vec(go, time, () => t.localScale, v => t.localScale = v, to, false);
    }

    /// <summary>Local euler angles, each turning the shorter way.</summary>
    public static LTDescr rotateLocal(GameObject go, Vector3 to, float time)
    {
        Transform t = go.transform;
        return Vec(go, time, () => t.localEulerAngles, v => t.localEulerAngles = v, to, true);
    }

    public static LTDescr rotateX(GameObject go, float to, float time) => Rotate(go, 0, to, time);
    public static LTDescr rotateY(GameObject go, float to, float time) => Rotate(go, 1, to, time);
    public static LTDescr rotateZ(GameObject go, float to, float time) => Rotate(go, 2, to, time);

    public static LTDescr value(GameObject go, float from, float to, float time)
    {
        LTDescr d = null;
        d = Add(go, time, () => r =>
        {
            if (d.onUpdate != null)
            {
                d.onUpdate(from + (to - from) * r);
            }
        });
        return d;
    }

    public static LTDescr alpha(GameObject go, float to, float time)
    {
        return Flt(go, time, () => GetColor(go).a, a =>
        {
            Color c = GetColor(go);
            c.a = a;
            SetColor(go, c);
        }, to, false);
    }

    public static LTDescr alpha(RectTransform rect, float to, float time) => alpha(rect.gameObject, to, time);

    public static LTDescr color(GameObject go, Color to, float time)
    {
        return Add(go, time, () =>
        {
            Color a = GetColor(go);
            return r => SetColor(go, new Color(a.r + (to.r - a.r) * r, a.g + (to.g - a.g) * r, a.b + (to.b - a.b) * r, a.a + (to.a - a.a) * r));
        });
    }

    public static LTDescr color(RectTransform rect, Color to, float time) => color(rect.gameObject, to, time);

    public static void cancel(GameObject go)
    {
        foreach (LTDescr d in tweens.ToArray())
        {
            if (ReferenceEquals(d.target, go))
            {
                Remove(d);
            }
        }
    }

    public static bool isTweening(GameObject go) => tweens.Exists(d => ReferenceEquals(d.target, go));

    public static void pause(int uniqueId) => SetPaused(uniqueId, true);
    public static void resume(int uniqueId) => SetPaused(uniqueId, false);

    private static void SetPaused(int uniqueId, bool paused)
    {
        LTDescr d = tweens.Find(x => x.uniqueId == uniqueId);
        if (d != null)
        {
            d.paused = paused;
        }
    }

    /// <summary>Each frame: every running tween steps; an ended one is removed, then its completion is called.</summary>
    private static void Update()
    {
        foreach (LTDescr d in tweens.ToArray())
        {
            if (d.removed || d.paused)
            {
                continue;
            }
            if (d.target == null)
            {
                Remove(d);
            }
            else if (d.Step())
            {
                Remove(d);
                d.Complete();
            }
        }
    }

    private static void Remove(LTDescr d)
    {
        d.removed = true;
        tweens.Remove(d);
    }

    private static LTDescr Add(GameObject go, float time, Func<Action<float>> init)
    {
        LTDescr d = new LTDescr();
        d.target = go;
        d.time = time;
        d.init = init;
        tweens.Add(d);
        return d;
    }

    private static LTDescr Flt(GameObject go, float time, Func<float> get, Action<float> set, float to, bool angle)
    {
        return Add(go, time, () =>
        {
            float a = get();
            float b = angle ? ClosestRot(a, to) : to;
            return r => set(a + (b - a) * r);
        });
    }

    private static LTDescr Vec(GameObject go, float time, Func<Vector3> get, Action<Vector3> set, Vector3 to, bool angle)
    {
        return Add(go, time, () =>
        {
            Vector3 a = get();
            Vector3 b = angle ? new Vector3(ClosestRot(a.x, to.x), ClosestRot(a.y, to.y), ClosestRot(a.z, to.z)) : to;
            return r => set(a + (b - a) * r);
        });
    }

    private static LTDescr Axis(GameObject go, int axis, float to, float time, bool local)
    {
        Transform t = go.transform;
        return Flt(go, time, () => Get(local ? t.localPosition : t.position, axis), v =>
        {
            if (local)
            {
                t.localPosition = With(t.localPosition, axis, v);
            }
            else
            {
                t.position = With(t.position, axis, v);
            }
        }, to, false);
    }

    private static LTDescr Rotate(GameObject go, int axis, float to, float time)
    {
        Transform t = go.transform;
        return Flt(go, time, () => Get(t.eulerAngles, axis), v => t.eulerAngles = With(t.eulerAngles, axis, v), to, true);
    }

    /// <summary>Moves along the points at constant speed; with orientToPath the object faces its way.</summary>
    private static LTDescr Path(GameObject go, List<Vector3> points, float time)
    {
        Transform t = go.transform;
        LTDescr d = null;
        d = Add(go, time, () => r =>
        {
            float length = 0f;
            for (int i = 1; i < points.Count; i++)
            {
                length += (points[i] - points[i - 1]).magnitude;
            }
            float left = length * r;
            for (int i = 1; i < points.Count; i++)
            {
                Vector3 step = points[i] - points[i - 1];
                float stepLength = step.magnitude;
                if (left <= stepLength || i == points.Count - 1)
                {
                    t.position = stepLength > 0f ? points[i - 1] + step * Math.Min(1f, left / stepLength) : points[i];
                    if (d.orientToPath && stepLength > 0f)
                    {
                        t.rotation = Quaternion.LookRotation(step);
                    }
                    return;
                }
                left -= stepLength;
            }
            if (points.Count == 1)
            {
                t.position = points[0];
            }
        });
        return d;
    }

    /// <summary>The angle equal to `to` (mod 360) nearest `from`, as LeanTween turns.</summary>
    private static float ClosestRot(float from, float to)
    {
        float minus = to - 360f;
        float plus = to + 360f;
        float diff = Math.Abs(to - from);
        if (diff < Math.Abs(minus - from) && diff < Math.Abs(plus - from))
        {
            return to;
        }
        return Math.Abs(minus - from) < Math.Abs(plus - from) ? minus : plus;
    }

    private static float Get(Vector3 v, int axis) => axis == 0 ? v.x : axis == 1 ? v.y : v.z;

    private static Vector3 With(Vector3 v, int axis, float value)
    {
        if (axis == 0)
        {
            v.x = value;
        }
        else if (axis == 1)
        {
            v.y = value;
        }
        else
        {
            v.z = value;
        }
        return v;
    }

    /// <summary>The colour a tween changes: a UI object's Graphic, else the SpriteRenderer's or the renderer material's.</summary>
    private static Color GetColor(GameObject go)
    {
        if (go.transform is RectTransform)
        {
            UnityEngine.UI.Graphic graphic = go.GetComponent<UnityEngine.UI.Graphic>();
            return graphic != null ? graphic.color : Color.white;
        }
        Renderer renderer = go.GetComponent<Renderer>();
        if (renderer is SpriteRenderer)
        {
            return ((SpriteRenderer)renderer).color;
        }
        return renderer != null ? renderer.material.color : Color.white;
    }

    private static void SetColor(GameObject go, Color c)
    {
        if (go.transform is RectTransform)
        {
            UnityEngine.UI.Graphic graphic = go.GetComponent<UnityEngine.UI.Graphic>();
            if (graphic != null)
            {
                graphic.color = c;
            }
            return;
        }
        Renderer renderer = go.GetComponent<Renderer>();
        if (renderer is SpriteRenderer)
        {
            ((SpriteRenderer)renderer).color = c;
        }
        else if (renderer != null)
        {
            renderer.material.color = c;
        }
    }
}
