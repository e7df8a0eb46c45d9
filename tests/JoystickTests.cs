/*
 * Checks each joystick kind on its own, without the game. Each test builds its own joystick and
 * its two child rects, and sets the private background and handle fields through reflection
 * because they are not public. Fingers are faked through Engine.Touch, Drag and Lift. With a
 * 200-wide background the radius is 100, so a finger 50 pixels from the centre reads 0.5 on that
 * axis.
 */
using System.Reflection;
using UnityEngine;
using Xunit;

public class JoystickTests
{
    // A joystick at (200, 200) on the screen, its background 200 across, started by a frame.
    private static T Joystick<T>() where T : Joystick
    {
        Engine.Reset();
        GameObject obj = new GameObject("Joystick");
        obj.AddComponent<RectTransform>();
        T joystick = obj.AddComponent<T>();
        foreach (string part in new[] { "background", "handle" })
        {
            RectTransform rect = new GameObject(part).AddComponent<RectTransform>();
            rect.SetParent(obj.transform);
            rect.sizeDelta = new Vector2(200, 200);
            // Both fields are declared on Joystick itself, so they are looked up on that type and
            // not on T.
            typeof(Joystick).GetField(part, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(joystick, rect);
        }
        ((RectTransform)obj.transform).anchoredPosition = new Vector2(200, 200);
        Engine.Frame();
        return joystick;
    }

    private static RectTransform Background(Joystick joystick) => joystick.transform.Find("background") as RectTransform;

    [Fact]
    public void FixedJoystickStaysAndReadsTheDrag()
    {
        FixedJoystick joystick = Joystick<FixedJoystick>();
        Engine.Touch("Joystick", 250, 250);
        // The finger is 50, 50 from the centre, which divided by the radius of 100 gives 0.5, 0.5.
        Assert.Equal((0.5f, 0.5f), (joystick.Horizontal, joystick.Vertical));
        Engine.Drag(500, 200);
        // An offset of 300, 0 is 3 radii, past magnitude 1, so it is cut back to the unit vector
        // 1, 0.
        Assert.Equal((1f, 0f), (joystick.Horizontal, joystick.Vertical));
        Assert.Equal(new Vector2(200, 200), (Vector2)Background(joystick).position);
        Engine.Lift();
        Assert.Equal(0, joystick.Horizontal);
    }

    [Fact]
    public void FloatingJoystickAppearsUnderTheFinger()
    {
        FloatingJoystick joystick = Joystick<FloatingJoystick>();
        Assert.False(Background(joystick).gameObject.activeSelf);
        // The floating background is hidden until a touch and then moves under the finger, so a
        // drag of 50 down from 600, 300 reads -0.5.
        Engine.Touch("Joystick", 600, 300);
        Assert.True(Background(joystick).gameObject.activeSelf);
        Assert.Equal(new Vector2(600, 300), (Vector2)Background(joystick).position);
        Engine.Drag(600, 250);
        Assert.Equal(-0.5f, joystick.Vertical);
        Engine.Lift();
        Assert.False(Background(joystick).gameObject.activeSelf);
        Assert.Equal(0, joystick.Vertical);
    }

    [Fact]
    public void DynamicJoystickFollowsTheFingerPastItsThreshold()
    {
        DynamicJoystick joystick = Joystick<DynamicJoystick>();
        // A negative threshold is expected to read back as 1.
        joystick.MoveThreshold = -1;
        Assert.Equal(1, joystick.MoveThreshold);
        Engine.Touch("Joystick", 600, 300);
        // Here 150 over 100 is 1.5, which is 0.5 past the threshold of 1. The background is
        // expected to follow by 0.5 × 100 = 50, to 650, and Horizontal is capped at 1.
        Engine.Drag(750, 300);
        Assert.Equal(new Vector2(650, 300), (Vector2)Background(joystick).position);
        Assert.Equal(1, joystick.Horizontal);
        Engine.Lift();
        Assert.False(Background(joystick).gameObject.activeSelf);
    }

    [Fact]
    public void JoystickPlayerExamplePushesItsBody()
    {
        VariableJoystick joystick = Joystick<VariableJoystick>();
        JoystickPlayerExample example = new GameObject("Player").AddComponent<JoystickPlayerExample>();
        example.speed = 50;
        example.variableJoystick = joystick;
        example.rb = example.gameObject.AddComponent<Rigidbody>();
        // The finger sits at 60, 80 from the centre, which gives the input 0.6, 0.8.
        Engine.Touch("Joystick", 260, 280);
        Engine.Frame();
        // Input times speed 50 times the 0.02 fixed step gives velocity 0.6 on x and 0.8 on z. One
        // step of 0.02 s at 0.8 then moves the body 0.016 on z.
        Assert.Equal(0.6f, example.rb.velocity.x, 4);
        Assert.Equal(0f, example.rb.velocity.y);
        Assert.Equal(0.8f, example.rb.velocity.z, 4);
        Assert.Equal(0.016f, example.transform.position.z, 4);
    }
}
