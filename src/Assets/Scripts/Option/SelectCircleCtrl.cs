/*
 * Moves a cursor with the 1P stick or arrow keys, keeps it inside the main camera's view, and
 * shares its position and two button groups through static methods. The static transform is taken
 * from the instance that woke last, so SelectCirclePosition throws a NullReferenceException until
 * one has woken.
 */
using UnityEngine;

public class SelectCircleCtrl : MonoBehaviour
{
    static Transform sct;

    void Awake()
    {
        sct = transform;
    }

    void Update()
    {
        // 矢印キーか左スティックで移動
        float x = Input.GetAxisRaw("X_1P");
        float y = Input.GetAxisRaw("Y_1P");
        // Keys override the stick, and the later line wins: holding Left and Right together gives
        // x = 1.
        if (Input.GetKey(KeyCode.LeftArrow)) x = -1.0f;
        if (Input.GetKey(KeyCode.RightArrow)) x = 1.0f;
        if (Input.GetKey(KeyCode.DownArrow)) y = -1.0f;
        if (Input.GetKey(KeyCode.UpArrow)) y = 1.0f;

        // 画面の中に収める
        Vector3 lb = Camera.main.ScreenToWorldPoint(new Vector3(0.0f, 0.0f, 0.0f));
        Vector3 rt = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height, 0.0f));
        Vector3 p = transform.position;
        p.x = Mathf.Min(Mathf.Max(p.x + x * 0.1f, lb.x), rt.x);
        p.y = Mathf.Min(Mathf.Max(p.y + y * 0.1f, lb.y), rt.y);
        transform.position = p;
    }

    // 0:決定(Enter、0ボタン) 1:Shift、1ボタン
    static KeyCode[][] sck = {
        new KeyCode[] { KeyCode.Return, KeyCode.Joystick1Button0 },
        new KeyCode[] { KeyCode.LeftShift, KeyCode.RightShift, KeyCode.Joystick1Button1 } };

    /// <summary>
    /// n = 0 checks the choose keys and 1 checks the Shift group; any other value throws
    /// IndexOutOfRangeException.
    /// </summary>
    public static bool GetSelectCircleDown(int n)
    {
        foreach (KeyCode k in sck[n]) if (Input.GetKeyDown(k)) return true;
        return false;
    }

    public static bool GetSelectCircle(int n)
    {
        foreach (KeyCode k in sck[n]) if (Input.GetKey(k)) return true;
        return false;
    }

    public static Vector2 SelectCirclePosition()
    {
        return sct.position;
    }
}
