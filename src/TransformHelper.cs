/*
 * Wraps a Transform, plus its RectTransform when present, so callers can read, set and tween local
 * position, rotation and scale without checking which kind it is. Each member prefers the
 * RectTransform and falls back to the plain Transform. A null constructor argument leaves both
 * unset: getters then return defaults, setters do nothing and tween methods return null.
 */
using DG.Tweening;
using UnityEngine;

public class TransformHelper {
    public TransformHelper(GameObject gameObject) {
        // Returning early skips Init, which would otherwise dereference a null Transform.
        if (gameObject == null) return;
        Transform = gameObject.transform;
        Init();
    }

    public TransformHelper(Transform transform) {
        if (transform == null) return;
        Transform = transform;
        Init();
    }

    public Transform Transform { get; private set; }
    public RectTransform RectTransform { get; private set; }

    private void Init() {
        // Init needs Transform already assigned; RectTransform stays null on non-UI objects.
        RectTransform = Transform.GetComponent<RectTransform>();
    }

    public Vector3 LocalPosition {
        get {
            if (RectTransform != null) {
                // anchoredPosition3D is measured from the anchors, so for UI elements it can
                // differ from localPosition.
                return RectTransform.anchoredPosition3D;
            }

            if (Transform != null) {
                return Transform.localPosition;
            }

            return Vector3.zero;
        }
        set {
            if (RectTransform != null) {
                RectTransform.anchoredPosition3D = value;
                return;
            }

            if (Transform == null) return;
            Transform.localPosition = value;
        }
    }

    public Vector3 LocalRotation {
        get {
            if (RectTransform != null) {
                // RectTransform is the same component as Transform, so both branches read the same
                // rotation.
                return RectTransform.localRotation.eulerAngles;
            }

            if (Transform != null) {
                return Transform.localRotation.eulerAngles;
            }

            return Vector3.zero;
        }
        set {
            if (RectTransform != null) {
                // Reading eulerAngles back may give an equivalent but different triple, e.g. -90
                // returns as 270.
                RectTransform.localRotation = Quaternion.Euler(value);
                return;
            }

            if (Transform == null) return;
            Transform.localRotation = Quaternion.Euler(value);
        }
    }

    public Vector3 LocalScale {
        get {
            if (RectTransform != null) {
                return RectTransform.localScale;
            }

            if (Transform != null) {
                return Transform.localScale;
            }

            // With no transform, scale defaults to one rather than zero.
            return Vector3.one;
        }
        set {
            if (RectTransform != null) {
                RectTransform.localScale = value;
                return;
            }

            if (Transform == null) return;
            Transform.localScale = value;
        }
    }

    /// <summary>
    /// Local position tween.
    /// </summary>
    public Tweener DoLocalMove(Vector3 position, float duration) {
        if (RectTransform != null) {
            // DOAnchorPos3D tweens the same anchoredPosition3D that LocalPosition reads, so the
            // tween and the property agree.
            return RectTransform.DOAnchorPos3D(position, duration);
        }

        if (Transform != null) {
            return Transform.DOLocalMove(position, duration);
        }

        // Callers must null-check the result when the helper was built from null.
        return null;
    }

    public Tweener DoLocalRotate(Vector3 rotation, float duration) {
        if (RectTransform != null) {
            return RectTransform.DOLocalRotate(rotation, duration);
        }

        if (Transform != null) {
            return Transform.DOLocalRotate(rotation, duration);
        }

        return null;
    }

    public Tweener DoScale(Vector3 scale, float duration) {
        if (RectTransform != null) {
            // Both branches tween the same component's scale.
            return RectTransform.DOScale(scale, duration);
        }

        if (Transform != null) {
            return Transform.DOScale(scale, duration);
        }

        return null;
    }
}
