// A level's cameras: the three trackers of the player, the special glide, the drag pan and zoom, the eased
// view, the render texture.
using HedgehogTeam.EasyTouch;
using UnityEngine;
using Xunit;
using static LevelScene;
using static LookScenes;

public class CameraTests : World
{
    /// <summary>
    /// Adds a Camera to the component's object before the optional inspector adjusts the camera
    /// script.
    /// </summary>
    static T Cam<T>(Vector3 at, System.Action<T> inspector = null) where T : Component
        => Saved<T>(c => { On<Camera>(c); inspector?.Invoke(c); }, at);

    [Fact]
    public void TrackersChaseThePlayerWithTheirOffsetsAndDamping()
    {
        var e = Open();
        Host.Run(2f);
        var player = e.iam.transform;
        // With a yaw of 90 the player faces +x. The first tracker is therefore expected 10 units
        // back along −x and 5 units up.
        player.eulerAngles = new Vector3(0, 90, 0);
        var chase = Cam<Cam_follow>(Vector3.zero);
        // The second tracker starts 100 units in front of the player. After 7 s it must sit 4
        // units above, from off_target, and 10 units away horizontally on the player's −x side,
        // having swung round behind.
        var smooth = Cam<MyFuckingCam>(new Vector3(100, 0, 0), c => { Set(c, "heightDamping", 3f); Set(c, "rotationDamping", 3f); c.off_target = Vector3.up * 4; });
        // The follow offset (0, 2, −6) is checked as a plain world-space offset, even though the
        // player faces +x.
        var fol = Cam<follow>(Vector3.zero, f => (f.move_offset, f.lookat, f.updateMode) = (new Vector3(0, 2, -6), true, follow.UpdateMode.FixedUpdate));
        Host.Run(7f);

        // A camera aims when its forward axis is within 0.1 degrees of the direction to the
        // player.
        bool Aims(Component c) => Vector3.Angle(c.transform.forward, player.position - c.transform.position) < 0.1f;
        Assert.True(Vector3.Distance(chase.transform.position, player.position - player.forward * 10 + Vector3.up * 5) < 0.1f);
        var gap = smooth.transform.position - player.position;
        Assert.Equal(4f, gap.y, 2);
        Assert.Equal(10f, new Vector2(gap.x, gap.z).magnitude, 2);
        Assert.True(gap.x < -9);
        Assert.Equal(player.position + new Vector3(0, 2, -6), fol.transform.position);
        Assert.True(Aims(fol) && Aims(chase) && Aims(smooth));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void TheSpecialCameraGlidesToItsChosenWeaponPointAndKnowsTheNearest()
    {
        var e = Open();
        Host.Run(2f);
        // p0 lies one unit to the player's right and p1 lies at z 30.
        var points = new[] { new GameObject("p0") { tag = "Weapon" }, new GameObject("p1") { tag = "Weapon" } };
        (points[0].transform.position, points[1].transform.position) = (e.iam.transform.position + Vector3.right, new Vector3(0, 0, 30));
        // inpos 1 selects p1, the second point. After 0.5 s the camera is halfway there at z 15,
        // and by 1.5 s it rests exactly on p1.
        var cam = Cam<MyFuckingCam>(Vector3.zero, c => { c.special = c.use_super = true; c.inpos = 1; c.target = e.iam.transform; });
        Host.Run(0.5f);
        Assert.Equal(15f, cam.transform.position.z, 3);
        // pro holds the point nearest the target, p0, while the camera glides towards p1.
        Assert.Same(points[0], cam.pro);
        Host.Run(1f);
        Assert.Equal(points[1].transform.position, cam.transform.position);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void DraggingPansAndZoomsWithinTheirBounds()
    {
        Open();
        Host.Step();
        // maxx bounds the pan along x to the range −100 to 3.
        var cam = Cam<move_cam>(Vector3.zero, c => c.maxx = new Vector2(-100, 3));
        Host.Step();
        // A (10, 10) swipe narrows the field of view to 55 within 0.1 s and clamps x at the upper
        // bound 3. After 0.2 s more the view is back at 60.
        EasyTouch.RaiseTouchDown(new Gesture { swipeVector = new Vector2(10, 10) });
        Host.Run(0.1f);
        Assert.Equal((55f, 3f), (cam.GetComponent<Camera>().fieldOfView, cam.transform.position.x));
        Host.Run(0.2f);
        Assert.Equal(60f, cam.GetComponent<Camera>().fieldOfView);
        // A downward swipe followed by a drag end of length 200 leaves the field of view at 55.
        EasyTouch.RaiseTouchDown(new Gesture { swipeVector = new Vector2(0, -10) });
        Host.Run(0.1f);
        EasyTouch.RaiseDragEnd(new Gesture { swipeLength = 200 });
        Host.Run(0.1f);
        Assert.Equal(55f, cam.GetComponent<Camera>().fieldOfView);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void TheViewEasesAfterFiveSecondsAndTheTextureCameraRendersOnATimer()
    {
        // Nothing moves for 4.9 s. By 7 s the field of view has eased to about 58 and the pitch to
        // about 2 degrees.
        var fast = Cam<Fastcam>(Vector3.zero, f => f.look = new Vector3(10, 0, 0));
        var tex = new RenderTexture();
        // The render-texture helper gets the fast camera and the texture. The camera must then
        // target the texture, with fakeupdate scheduled through Invoke.
        var fake = Saved<UpdateFake_RenderTexture>(u => (u.cam, u.tex) = (fast.GetComponent<Camera>(), tex));
        Host.Run(4.9f);
        Assert.Equal(60f, fast.cam.fieldOfView);
        Host.Run(2.1f);
        Assert.Equal(58f, fast.cam.fieldOfView, 1);
        Assert.Equal(2f, fast.transform.eulerAngles.x, 1);
        Assert.Same(tex, fake.cam.targetTexture);
        Assert.True(fake.IsInvoking("fakeupdate"));
        Assert.Empty(Host.Errors);
    }
}
