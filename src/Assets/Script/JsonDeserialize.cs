/*
 * Defines the shape of a face-analysis JSON reply as plain classes with public fields, so that a
 * serializer matching JSON keys to field names can fill it. FaceData is the root and holds a list
 * of Face; each Face holds an attribute block, a bounding rectangle and a Landmark made of named
 * points. Data flows one way, from FaceData down through the nested objects. None of these types
 * has methods, validation or shared state. Every class carries [System.Serializable], which
 * Unity's serializer needs before it will step into a custom class field. Field names have to
 * match the reply's keys, so renaming a field stops it from matching its key, while renaming a
 * class does not.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Top of the object graph. Every other class here is reachable from it through faces, so
/// deserializing into FaceData fills the whole tree in one pass.
/// </summary>
[System.Serializable]
public class FaceData
{
    /// <summary>
    /// Kept as an opaque string. Nothing here parses, trims or checks it.
    /// </summary>
    public string image_id;
    public string request_id;
    /// <summary>
    /// Declared as int, so only a whole number fits this field. No unit is applied or converted
    /// here.
    /// </summary>
    public int time_used;
    /// <summary>
    /// Starts as an empty list, so a freshly constructed FaceData reports Count 0 rather than
    /// throwing a null reference when faces is read before any data arrives.
    /// </summary>
    public List<Face> faces = new List<Face>();
}


/// <summary>
/// One element of FaceData.faces. Its three object fields each map to one nested JSON object, and
/// face_token is carried as text without being interpreted.
/// </summary>
[System.Serializable]
public class Face
{
    public string face_token;
    public Attributes attributes;
    public Face_Rectangle face_rectangle;
    public Landmark landmark;
}

/// <summary>
/// Every point class used here has exactly the same two double fields, x and y. A field's data
/// therefore depends only on the field's name, not on its declared class. For example,
/// contour_left16 is typed Contour_left7 but is still filled from the contour_left16 key.
/// </summary>
[System.Serializable]
public class Landmark
{
    /// <summary>
    /// contour_left16, contour_left15 and contour_left14 all share the Contour_left7 type.
    /// contour_left13 down to contour_left10 reuse Contour_left6 through Contour_left3 in the same
    /// descending pattern.
    /// </summary>
    public Contour_left7 contour_left16;
    public Contour_left7 contour_left15;
    public Contour_left7 contour_left14;
    public Contour_left6 contour_left13;
    public Contour_left5 contour_left12;
    public Contour_left4 contour_left11;
    public Contour_left3 contour_left10;
    public Contour_left9 contour_left9;
    public Contour_left8 contour_left8;
    public Contour_left7 contour_left7;
    public Contour_left6 contour_left6;
    public Contour_left5 contour_left5;
    public Contour_left4 contour_left4;
    public Contour_left3 contour_left3;
    public Contour_left2 contour_left2;
    public Contour_left1 contour_left1;
    /// <summary>
    /// The chin point lies between the left and right contour runs only in declaration order.
    /// Name-based matching ignores field order, so reordering these lines changes nothing.
    /// </summary>
    public Contour_chin contour_chin;
    public Contour_right1 contour_right1;
    public Contour_right2 contour_right2;
    public Contour_right3 contour_right3;
    public Contour_right4 contour_right4;
    public Contour_right5 contour_right5;
    public Contour_right6 contour_right6;
    public Contour_right7 contour_right7;
    public Contour_right8 contour_right8;
    public Contour_right9 contour_right9;
    /// <summary>
    /// contour_right10 through contour_right16 reuse earlier right-contour types: 10 uses right3,
    /// 11 uses right4, 12 uses right5, 13 uses right7, 14 uses right1, and 15 and 16 both use
    /// right2.
    /// </summary>
    public Contour_right3 contour_right10;
    public Contour_right4 contour_right11;
    public Contour_right5 contour_right12;
    public Contour_right7 contour_right13;
    public Contour_right1 contour_right14;
    public Contour_right2 contour_right15;
    public Contour_right2 contour_right16;
    /// <summary>
    /// The left-eyebrow group has both left_eyebrow_upper_right_corner (65) and
    /// left_eyebrow_right_corner (104). They are separate fields, each filled only from its own
    /// key.
    /// </summary>
    public Left_eyebrow_left_corner left_eyebrow_left_corner;
    public Left_eyebrow_upper_left_quarter left_eyebrow_upper_left_quarter;
    public Left_eyebrow_upper_middle left_eyebrow_upper_middle;
    public Left_eyebrow_upper_right_quarter left_eyebrow_upper_right_quarter;
    public Left_eyebrow_upper_right_corner left_eyebrow_upper_right_corner;
    public Left_eyebrow_lower_left_quarter left_eyebrow_lower_left_quarter;
    public Left_eyebrow_lower_middle left_eyebrow_lower_middle;
    public Left_eyebrow_lower_right_quarter left_eyebrow_lower_right_quarter;
    public Left_eyebrow_lower_right_corner left_eyebrow_lower_right_corner;
    /// <summary>
    /// The right eyebrow has upper_left_corner and lower_left_corner here, and also a separate
    /// right_eyebrow_left_corner further down (115). All three are independent fields.
    /// </summary>
    public Right_eyebrow_upper_left_corner right_eyebrow_upper_left_corner;
    public Right_eyebrow_upper_left_quarter right_eyebrow_upper_left_quarter;
    public Right_eyebrow_upper_middle right_eyebrow_upper_middle;
    public Right_eyebrow_upper_right_quarter right_eyebrow_upper_right_quarter;
    public Right_eyebrow_right_corner right_eyebrow_right_corner;
    public Right_eyebrow_lower_left_corner right_eyebrow_lower_left_corner;
    public Right_eyebrow_lower_left_quarter right_eyebrow_lower_left_quarter;
    public Right_eyebrow_lower_middle right_eyebrow_lower_middle;
    public Right_eyebrow_lower_right_quarter right_eyebrow_lower_right_quarter;
    public Nose_bridge1 nose_bridge1;
    public Nose_bridge2 nose_bridge2;
    public Nose_bridge3 nose_bridge3;
    public Nose_tip nose_tip;
    public Nose_left_contour1 nose_left_contour1;
    public Nose_left_contour2 nose_left_contour2;
    public Nose_left_contour3 nose_left_contour3;
    public Nose_left_contour4 nose_left_contour4;
    public Nose_left_contour5 nose_left_contour5;
    public Nose_middle_contour nose_middle_contour;
    public Nose_right_contour1 nose_right_contour1;
    public Nose_right_contour2 nose_right_contour2;
    public Nose_right_contour3 nose_right_contour3;
    public Nose_right_contour4 nose_right_contour4;
    public Nose_right_contour5 nose_right_contour5;
    public Left_eye_left_corner left_eye_left_corner;
    public Left_eye_upper_left_quarter left_eye_upper_left_quarter;
    public Left_eye_top left_eye_top;
    public Left_eye_upper_right_quarter left_eye_upper_right_quarter;
    public Left_eye_right_corner left_eye_right_corner;
    public Left_eye_lower_right_quarter left_eye_lower_right_quarter;
    public Left_eye_bottom left_eye_bottom;
    public Left_eye_lower_left_quarter left_eye_lower_left_quarter;
    public Left_eye_pupil left_eye_pupil;
    public Left_eye_center left_eye_center;
    /// <summary>
    /// Declared among the eye fields even though it belongs with the eyebrow group. Its position
    /// has no effect on matching.
    /// </summary>
    public Left_eyebrow_right_corner left_eyebrow_right_corner;
    public Right_eye_left_corner right_eye_left_corner;
    public Right_eye_upper_left_quarter right_eye_upper_left_quarter;
    public Right_eye_top right_eye_top;
    public Right_eye_upper_right_quarter right_eye_upper_right_quarter;
    public Right_eye_right_corner right_eye_right_corner;
    public Right_eye_lower_right_quarter right_eye_lower_right_quarter;
    public Right_eye_bottom right_eye_bottom;
    public Right_eye_lower_left_quarter right_eye_lower_left_quarter;
    public Right_eye_pupil right_eye_pupil;
    public Right_eye_center right_eye_center;
    public Right_eyebrow_left_corner right_eyebrow_left_corner;
    public Mouth_left_corner mouth_left_corner;
    public Mouth_upper_lip_left_contour1 mouth_upper_lip_left_contour1;
    public Mouth_upper_lip_left_contour2 mouth_upper_lip_left_contour2;
    public Mouth_upper_lip_left_contour3 mouth_upper_lip_left_contour3;
    public Mouth_upper_lip_left_contour4 mouth_upper_lip_left_contour4;
    public Mouth_right_corner mouth_right_corner;
    public Mouth_upper_lip_right_contour1 mouth_upper_lip_right_contour1;
    public Mouth_upper_lip_right_contour2 mouth_upper_lip_right_contour2;
    public Mouth_upper_lip_right_contour3 mouth_upper_lip_right_contour3;
    public Mouth_upper_lip_right_contour4 mouth_upper_lip_right_contour4;
    public Mouth_upper_lip_top mouth_upper_lip_top;
    public Mouth_upper_lip_bottom mouth_upper_lip_bottom;
    public Mouth_lower_lip_right_contour1 mouth_lower_lip_right_contour1;
    public Mouth_lower_lip_right_contour2 mouth_lower_lip_right_contour2;
    public Mouth_lower_lip_right_contour3 mouth_lower_lip_right_contour3;
    public Mouth_lower_lip_left_contour1 mouth_lower_lip_left_contour1;
    public Mouth_lower_lip_left_contour2 mouth_lower_lip_left_contour2;
    public Mouth_lower_lip_left_contour3 mouth_lower_lip_left_contour3;
    public Mouth_lower_lip_top mouth_lower_lip_top;
    public Mouth_lower_lip_bottom mouth_lower_lip_bottom;
    public Nose_right nose_right;
    public Nose_contour_lower_middle nose_contour_lower_middle;
    public Nose_left nose_left;
    public Nose_contour_left1 nose_contour_left1;
    public Nose_contour_left2 nose_contour_left2;
    public Nose_contour_right1 nose_contour_right1;
    public Nose_contour_right2 nose_contour_right2;
    public Nose_contour_right3 nose_contour_right3;
    public Nose_contour_left3 nose_contour_left3;

}

/// <summary>
/// Groups the per-face attribute objects. Each field is a nested class, so its data sits one level
/// deeper than the field itself, as in attributes.age.value.
/// </summary>
[System.Serializable]
public class Attributes
{
    public Emotion emotion;
    public Gender gender;
    public Age age;
    public Eyestatus eyestatus;
    public Glass glass;
    /// <summary>
    /// The field is named headpose while its class is Headpos. Only the field name has to match the
    /// key.
    /// </summary>
    public Headpos headpose;
    public Blur blur;
    public Smile smile;
    public Facequality facequality;
    /// <summary>
    /// Held as a double, so only a numeric JSON value fits this field.
    /// </summary>
    public Ethnicity ethnicity;
}

/// <summary>
/// The four values are doubles and are not rounded or clamped. The declaration order (width, top,
/// left, height) does not matter to name-based matching.
/// </summary>
[System.Serializable]
public class Face_Rectangle
{
    public double width;
    public double top;
    public double left;
    public double height;
}

/// <summary>
/// Seven independent scores. Nothing here normalises them or picks the largest, so any choice among
/// them is left to the caller comparing the fields.
/// </summary>
[System.Serializable]
public class Emotion
{
    public double sadness;
    public double neutral;
    public double disgust;
    public double anger;
    public double surprise;
    public double fear;
    public double happiness;
}

/// <summary>
/// Held as text, so any check against it is a string comparison made by the caller.
/// </summary>
[System.Serializable]
public class Gender
{
    public string value;
}

[System.Serializable]
public class Age
{
    /// <summary>
    /// An int, so the age comes through only as a whole number.
    /// </summary>
    public int value;
}

/// <summary>
/// The two eye-status classes are nested. Outside this class they are named
/// Eyestatus.Left_eye_status and Eyestatus.Right_eye_status.
/// </summary>
[System.Serializable]
public class Eyestatus
{
    public Left_eye_status left_eye_status;
    public Right_eye_status right_eye_status;

    /// <summary>
    /// Has the same six score fields as Right_eye_status, but the two are separate types, so a
    /// value of one cannot be assigned to a variable of the other.
    /// </summary>
    [System.Serializable]
    public class Left_eye_status
    {
        public double normal_glass_eye_open;
        public double no_glass_eye_close;
        public double occlusion;
        public double no_glass_eye_open;
        public double normal_glass_eye_close;
        public double dark_glasses;
    }

    /// <summary>
    /// Mirrors Left_eye_status field for field and is filled from the right_eye_status key.
    /// </summary>
    [System.Serializable]
    public class Right_eye_status
    {
        public double normal_glass_eye_open;
        public double no_glass_eye_close;
        public double occlusion;
        public double no_glass_eye_open;
        public double normal_glass_eye_close;
        public double dark_glasses;
    }
}

/// <summary>
/// A text value, compared as a string by whoever reads it.
/// </summary>
[System.Serializable]
public class Glass
{
    public string value; 
}

/// <summary>
/// Three angles stored as doubles with no range check or unit conversion.
/// </summary>
[System.Serializable]
public class Headpos
{
    public double yaw_angle;
    public double pitch_angle;
    public double roll_angle;
}

/// <summary>
/// Wraps three measurements that share one shape: a threshold and a value. The classes are nested,
/// so they are referenced as Blur.Blurness, Blur.Motionblur and Blur.Gaussianblur.
/// </summary>
[System.Serializable]
public class Blur
{
    public Blurness blurness;
    public Motionblur motionblur;
    public Gaussianblur gaussianblur;

    /// <summary>
    /// Nothing here compares value against threshold. Any pass or fail decision is made by the
    /// caller.
    /// </summary>
    [System.Serializable]
    public class Blurness
    {
        public double threshold;
        public double value;
    }

    /// <summary>
    /// Same two-field layout as Blurness, filled from the motionblur key.
    /// </summary>
    [System.Serializable]
    public class Motionblur
    {
        public double threshold;
        public double value;
    }

    /// <summary>
    /// Same two-field layout again, filled from the gaussianblur key.
    /// </summary>
    [System.Serializable]
    public class Gaussianblur
    {
        public double threshold;
        public double value;
    }
}

/// <summary>
/// Carries a score beside its threshold. Nothing here performs the comparison.
/// </summary>
[System.Serializable]
public class Smile
{
    public double threshold;
    public double value;
}

/// <summary>
/// Same threshold-and-value pair as Smile, filled from the facequality key.
/// </summary>
[System.Serializable]
public class Facequality
{
    public double threshold;
    public double value;
}

/// <summary>
/// Only a numeric value is declared here.
/// </summary>
[System.Serializable]
public class Ethnicity
{
    public double value;
}


/// <summary>
/// The point classes start here, declared in no particular order. Each one has only the two doubles
/// x and y. Unity's Vector2 uses floats, so turning a point into one needs an explicit cast to
/// float.
/// </summary>
[System.Serializable]
public class Mouth_upper_lip_left_contour2
{
    public double x;
    public double y;
}

[System.Serializable]
public class Mouth_upper_lip_top
{
    public double x;
    public double y;
}

[System.Serializable]
public class Mouth_upper_lip_left_contour1
{
    public double x;
    public double y;
}

[System.Serializable]
public class Left_eye_upper_left_quarter
{
    public double x;
    public double y;
}

[System.Serializable]
public class Left_eyebrow_lower_middle
{
    public double x;
    public double y;
}

[System.Serializable]
public class Mouth_upper_lip_left_contour3
{
    public double x;
    public double y;
}

[System.Serializable]
public class Right_eye_top
{
    public double x;
    public double y;
}

[System.Serializable]
public class Left_eye_bottom
{
    public double x;
    public double y;
}

[System.Serializable]
public class Right_eyebrow_lower_left_quarter
{
    public double x;
    public double y;
}

[System.Serializable]
public class Right_eye_pupil
{
    public double x;
    public double y;
}

[System.Serializable]
public class Mouth_lower_lip_right_contour1
{
    public double x;
    public double y;
}

[System.Serializable]
public class Mouth_lower_lip_right_contour3
{
    public double x;
    public double y;
}

[System.Serializable]
public class Mouth_lower_lip_right_contour2
{
    public double x;
    public double y;
}

/// <summary>
/// Used only by the contour_chin field.
/// </summary>
[System.Serializable]
public class Contour_chin
{
    public double x;
    public double y;
}

/// <summary>
/// Used only by contour_left9. No other contour field shares this type.
/// </summary>
[System.Serializable]
public class Contour_left9
{
    public double x;
    public double y;
}

[System.Serializable]
public class Left_eye_lower_right_quarter
{
    public double x;
    public double y;
}

[System.Serializable]
public class Mouth_lower_lip_top
{
    public double x;
    public double y;
}

[System.Serializable]
public class Right_eyebrow_upper_middle
{
    public double x;
    public double y;
}

[System.Serializable]
public class Left_eyebrow_left_corner
{
    public double x;
    public double y;
}

[System.Serializable]
public class Right_eye_bottom
{
    public double x;
    public double y;
}

/// <summary>
/// The most widely shared point type. It backs contour_left7, contour_left14, contour_left15 and
/// contour_left16.
/// </summary>
[System.Serializable]
public class Contour_left7
{
    public double x;
    public double y;
}

/// <summary>
/// Backs both contour_left6 and contour_left13.
/// </summary>
[System.Serializable]
public class Contour_left6
{
    public double x;
    public double y;
}

/// <summary>
/// Backs both contour_left5 and contour_left12.
/// </summary>
[System.Serializable]
public class Contour_left5
{
    public double x;
    public double y;
}

/// <summary>
/// Backs both contour_left4 and contour_left11.
/// </summary>
[System.Serializable]
public class Contour_left4
{
    public double x;
    public double y;
}

/// <summary>
/// Backs both contour_left3 and contour_left10.
/// </summary>
[System.Serializable]
public class Contour_left3
{
    public double x;
    public double y;
}

[System.Serializable]
public class Contour_left2
{
    public double x;
    public double y;
}

[System.Serializable]
public class Contour_left1
{
    public double x;
    public double y;
}

[System.Serializable]
public class Left_eye_lower_left_quarter
{
    public double x;
    public double y;
}

/// <summary>
/// Backs both contour_right1 and contour_right14.
/// </summary>
[System.Serializable]
public class Contour_right1
{
    public double x;
    public double y;
}

/// <summary>
/// Backs both contour_right3 and contour_right10.
/// </summary>
[System.Serializable]
public class Contour_right3
{
    public double x;
    public double y;
}

/// <summary>
/// Backs three fields: contour_right2, contour_right15 and contour_right16.
/// </summary>
[System.Serializable]
public class Contour_right2
{
    public double x;
    public double y;
}

[System.Serializable]
public class Mouth_left_corner
{
    public double x;
    public double y;
}

/// <summary>
/// Backs both contour_right4 and contour_right11.
/// </summary>
[System.Serializable]
public class Contour_right4
{
    public double x;
    public double y;
}

/// <summary>
/// Backs both contour_right7 and contour_right13.
/// </summary>
[System.Serializable]
public class Contour_right7
{
    public double x;
    public double y;
}

[System.Serializable]
public class Right_eyebrow_left_corner
{
    public double x;
    public double y;
}

[System.Serializable]
public class Nose_right
{
    public double x;
    public double y;
}

[System.Serializable]
public class Nose_tip
{
    public double x;
    public double y;
}

/// <summary>
/// Backs both contour_right5 and contour_right12.
/// </summary>
[System.Serializable]
public class Contour_right5
{
    public double x;
    public double y;
}

[System.Serializable]
public class Nose_contour_lower_middle
{
    public double x;
    public double y;
}

[System.Serializable]
public class Left_eyebrow_lower_left_quarter
{
    public double x;
    public double y;
}

[System.Serializable]
public class Mouth_lower_lip_left_contour3
{
    public double x;
    public double y;
}

[System.Serializable]
public class Right_eye_right_corner
{
    public double x;
    public double y;
}

[System.Serializable]
public class Right_eye_lower_right_quarter
{
    public double x;
    public double y;
}

[System.Serializable]
public class Mouth_upper_lip_right_contour2
{
    public double x;
    public double y;
}

[System.Serializable]
public class Right_eyebrow_lower_right_quarter
{
    public double x;
    public double y;
}

[System.Serializable]
public class Left_eye_left_corner
{
    public double x;
    public double y;
}

[System.Serializable]
public class Mouth_right_corner
{
    public double x;
    public double y;
}

[System.Serializable]
public class Mouth_upper_lip_right_contour3
{
    public double x;
    public double y;
}

[System.Serializable]
public class Right_eye_lower_left_quarter
{
    public double x;
    public double y;
}

/// <summary>
/// Typed for the left_eyebrow_right_corner field, which is declared among the eye fields in
/// Landmark.
/// </summary>
[System.Serializable]
public class Left_eyebrow_right_corner
{
    public double x;
    public double y;
}

[System.Serializable]
public class Left_eyebrow_lower_right_quarter
{
    public double x;
    public double y;
}

[System.Serializable]
public class Right_eye_center
{
    public double x;
    public double y;
}

[System.Serializable]
public class Nose_left
{
    public double x;
    public double y;
}

[System.Serializable]
public class Mouth_lower_lip_left_contour1
{
    public double x;
    public double y;
}

[System.Serializable]
public class Left_eye_upper_right_quarter
{
    public double x;
    public double y;
}

[System.Serializable]
public class Right_eyebrow_lower_middle
{
    public double x;
    public double y;
}

[System.Serializable]
public class Left_eye_top
{
    public double x;
    public double y;
}

[System.Serializable]
public class Left_eye_center
{
    public double x;
    public double y;
}

/// <summary>
/// Used only by contour_left8.
/// </summary>
[System.Serializable]
public class Contour_left8
{
    public double x;
    public double y;
}

/// <summary>
/// Used only by contour_right9.
/// </summary>
[System.Serializable]
public class Contour_right9
{
    public double x;
    public double y;
}

[System.Serializable]
public class Right_eye_left_corner
{
    public double x;
    public double y;
}

[System.Serializable]
public class Mouth_lower_lip_bottom
{
    public double x;
    public double y;
}

[System.Serializable]
public class Left_eyebrow_upper_left_quarter
{
    public double x;
    public double y;
}

[System.Serializable]
public class Left_eye_pupil
{
    public double x;
    public double y;
}

[System.Serializable]
public class Right_eyebrow_upper_left_quarter
{
    public double x;
    public double y;
}

/// <summary>
/// Used only by contour_right8.
/// </summary>
[System.Serializable]
public class Contour_right8
{
    public double x;
    public double y;
}

[System.Serializable]
public class Right_eyebrow_right_corner
{
    public double x;
    public double y;
}

[System.Serializable]
public class Right_eye_upper_left_quarter
{
    public double x;
    public double y;
}

[System.Serializable]
public class Left_eyebrow_upper_middle
{
    public double x;
    public double y;
}

[System.Serializable]
public class Right_eyebrow_upper_right_quarter
{
    public double x;
    public double y;
}

[System.Serializable]
public class Nose_contour_left1
{
    public double x;
    public double y;
}

[System.Serializable]
public class Nose_contour_left2
{
    public double x;
    public double y;
}

[System.Serializable]
public class Mouth_upper_lip_right_contour1
{
    public double x;
    public double y;
}

[System.Serializable]
public class Nose_contour_right1
{
    public double x;
    public double y;
}

[System.Serializable]
public class Nose_contour_right2
{
    public double x;
    public double y;
}

[System.Serializable]
public class Mouth_lower_lip_left_contour2
{
    public double x;
    public double y;
}

/// <summary>
/// Used only by contour_right6.
/// </summary>
[System.Serializable]
public class Contour_right6
{
    public double x;
    public double y;
}

[System.Serializable]
public class Nose_contour_right3
{
    public double x;
    public double y;
}

[System.Serializable]
public class Nose_contour_left3
{
    public double x;
    public double y;
}

[System.Serializable]
public class Left_eye_right_corner
{
    public double x;
    public double y;
}

[System.Serializable]
public class Left_eyebrow_upper_right_quarter
{
    public double x;
    public double y;
}

[System.Serializable]
public class Right_eye_upper_right_quarter
{
    public double x;
    public double y;
}

[System.Serializable]
public class Mouth_upper_lip_bottom
{
    public double x;
    public double y;
}

/// <summary>
/// Backs left_eyebrow_upper_right_corner, which is separate from the Left_eyebrow_right_corner type
/// above.
/// </summary>
[System.Serializable]
public class Left_eyebrow_upper_right_corner
{
    public double x;
    public double y;
}

[System.Serializable]
public class Left_eyebrow_lower_right_corner
{
    public double x;
    public double y;
}

/// <summary>
/// Backs right_eyebrow_upper_left_corner. The lower counterpart follows, and
/// Right_eyebrow_left_corner is a third, separate type.
/// </summary>
[System.Serializable]
public class Right_eyebrow_upper_left_corner
{
    public double x;
    public double y;
}

[System.Serializable]
public class Right_eyebrow_lower_left_corner
{
    public double x;
    public double y;
}

/// <summary>
/// The three bridge points each have their own class even though their layout is identical.
/// </summary>
[System.Serializable]
public class Nose_bridge1
{
    public double x;
    public double y;
}

[System.Serializable]
public class Nose_bridge2
{
    public double x;
    public double y;
}

[System.Serializable]
public class Nose_bridge3
{
    public double x;
    public double y;
}

[System.Serializable]
public class Nose_left_contour1
{
    public double x;
    public double y;
}

[System.Serializable]
public class Nose_left_contour2
{
    public double x;
    public double y;
}

[System.Serializable]
public class Nose_left_contour3
{
    public double x;
    public double y;
}

[System.Serializable]
public class Nose_left_contour4
{
    public double x;
    public double y;
}

[System.Serializable]
public class Nose_left_contour5
{
    public double x;
    public double y;
}

[System.Serializable]
public class Nose_middle_contour
{
    public double x;
    public double y;
}

[System.Serializable]
public class Nose_right_contour1
{
    public double x;
    public double y;
}

[System.Serializable]
public class Nose_right_contour2
{
    public double x;
    public double y;
}

[System.Serializable]
public class Nose_right_contour3
{
    public double x;
    public double y;
}

[System.Serializable]
public class Nose_right_contour4
{
    public double x;
    public double y;
}

[System.Serializable]
public class Nose_right_contour5
{
    public double x;
    public double y;
}

/// <summary>
/// Backs mouth_upper_lip_left_contour4, the last left upper-lip field in Landmark.
/// </summary>
[System.Serializable]
public class Mouth_upper_lip_left_contour4
{
    public double x;
    public double y;
}

/// <summary>
/// Backs mouth_upper_lip_right_contour4, the last right upper-lip field in Landmark.
/// </summary>
[System.Serializable]
public class Mouth_upper_lip_right_contour4
{
    public double x;
    public double y;
}
