/*
 * Draws the touch rotation gesture: a line to the touch point and a circle that fills as the turn
 * grows. The line, the circle and its transform are fetched through factories that look up
 * children by name.
 */
using CaldeLia.Core.ComponentModel;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;

public class InputVisuals : MonoBehaviour {
    readonly InstanceProvider<UILineRenderer> rotationline;
    readonly InstanceProvider<UICircle> rotationcircle;
    readonly InstanceProvider<RectTransform> rotationtransform;

    public InputVisuals()
    {
        rotationline = new InstanceProvider<UILineRenderer>(() => transform.Find("RotationLine").GetComponent<UILineRenderer>());
        rotationcircle = new InstanceProvider<UICircle>(() => transform.Find("RotationCircle").GetComponent<UICircle>());
        rotationtransform = new InstanceProvider<RectTransform>(() => transform.Find("RotationCircle").GetComponent<RectTransform>());
    }

    public void StartRotation(Vector2 position)
    {
        // Vector2.Angle is unsigned, 0 to 180, so touches below the centre map to 180 to 360. The
        // result is negated: (0, 1) gives −90, and (0, −1) gives 90, then 270, then −270.
        float angle = Vector2.Angle(position, Vector2.left);
        if (position.y < 0) angle = 360 - angle;

        angle = -angle;

        rotationtransform.Instance.rotation = Quaternion.Euler(0, 0, angle);
        rotationcircle.Instance.SetAllDirty();

        rotationline.Instance.Points[1] = position;
        rotationline.Instance.SetAllDirty();

    }

    public void SetRotation(Vector2 position, float rotation)
    {
        rotationline.Instance.Points[1] = position;
        // The rotation is negated and wrapped into 0 to 360, then scaled to percent. A rotation of
        // 30 becomes −30, then 330, and fills 91 percent.
        rotation = -rotation;
        if (rotation < 0) rotation = 360 + rotation;

        rotationcircle.Instance.fillPercent = (int)(rotation / 3.6f);
        rotationline.Instance.SetAllDirty();
        rotationcircle.Instance.SetAllDirty();
    }
}
