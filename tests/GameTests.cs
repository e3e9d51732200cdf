/*
 * Tests the game end to end by feeding Example.Run the commands a person would type, with direct
 * Engine.Step calls where a test needs each frame. The assertions cover positions, active flags,
 * Engine.log lines and drawn labels. The constructor resets the static engine and loads Menu
 * before every test, so each one begins on a fresh menu with no saved PlayerPrefs. The first two
 * tests build their own Map and bodies and call MapCharacterCollision or CharacterMotor on them.
 */
using System.Linq;
using ControlFreak2;
using UnityEngine;
using Xunit;

// The engine's state is static: one class, so the tests run one at a time, each from a reset.
public class GameTests
{
    /// <summary>
    /// xUnit makes a new instance for each test, so this runs before every one. Reset has to come
    /// first: otherwise kept objects and saved consent from an earlier test would survive Start's
    /// LoadLevel.
    /// </summary>
    public GameTests()
    {
        Engine.Reset();
        Example.Start();
    }

    static void Do(params string[] commands)
    {
        foreach (string command in commands)
        {
            Example.Run(command);
        }
    }

    /// <summary>
    /// Finds the first object of that name, inactive ones included. It gives null once a destroyed
    /// object has been swept at the end of a step.
    /// </summary>
    static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.name == name);

    /// <summary>
    /// A lone collider with the default radius 0.4 and height 1, feet at the given point. With no
    /// motor, only a direct Collision call moves it.
    /// </summary>
    static CharacterCollider Body(Vector3 feet)
    {
        var body = new GameObject("Body").AddComponent<CharacterCollider>();
        body.transform.position = feet;
        return body;
    }

    [Fact]
    public void CollisionPushesOutOfSolidBlocksOnly()
    {
        var map = new GameObject("Map").AddComponent<Map>();
        map.SetBlock(0, 0, 0, Block.Solid);
        map.SetBlock(2, 1, 0, Block.Solid);
        map.SetBlock(5, 0, 0, Block.Empty);
        map.SetBlock(1, 0, 3, Block.Solid);
        map.SetBlock(2, 1, 3, Block.Solid);

        // The expected values treat cell (x, y, z) as the unit cube centred on it. Block (0, 0, 0)
        // tops out at 0.5, so feet at 0.4 are lifted 0.1, and the upward push grounds the body.
        CharacterCollider sunk = Body(new Vector3(0, 0.4f, 0));
        MapCharacterCollision.Collision(map, sunk);
        Assert.Equal(0.5f, sunk.transform.position.y, 3);
        Assert.True(sunk.isGrounded);

        // Block (2, 1, 0) spans x 1.5 to 2.5. Radius 0.4 around x 1.3 reaches 1.7, so the body is
        // pushed back 0.2 to 1.1, sideways only, which leaves it ungrounded.
        CharacterCollider beside = Body(new Vector3(1.3f, 0.6f, 0));
        MapCharacterCollision.Collision(map, beside);
        Assert.Equal(1.1f, beside.transform.position.x, 3);
        Assert.Equal(0.6f, beside.transform.position.y, 3);
        Assert.False(beside.isGrounded);

        // Standing on the floor against a wall: the floor's touch must not hide the wall.
        CharacterCollider walled = Body(new Vector3(1.3f, 0.49f, 3));
        // Feet at 0.49 sink 0.01 into floor block (1, 0, 3) while the side reaches into wall block
        // (2, 1, 3). Both pushes must apply, giving (1.1, 0.5).
        MapCharacterCollision.Collision(map, walled);
        Assert.Equal(1.1f, walled.transform.position.x, 3);
        Assert.Equal(0.5f, walled.transform.position.y, 3);

        // Block (5, 0, 0) was set to Empty, which is not solid, so the body stays exactly where it
        // was.
        CharacterCollider free = Body(new Vector3(5, 0.2f, 0));
        MapCharacterCollision.Collision(map, free);
        Assert.Equal(new Vector3(5, 0.2f, 0), free.transform.position);
        Assert.False(free.isGrounded);
    }

    [Fact]
    public void MotorLandsOnTheFloorAndJumpsHigherWhenHeld()
    {
        var map = new GameObject("Map").AddComponent<Map>();
        for (int x = -2; x <= 2; x++)
        {
            for (int z = -2; z <= 2; z++)
            {
                map.SetBlock(x, 0, z, Block.Solid);
            }
        }
        CharacterCollider body = Body(new Vector3(0, 3, 0));
        var motor = body.gameObject.AddComponent<CharacterMotor>();
        // inputJump stays true for one step only, and 120 steps are two seconds, enough to rise
        // and land. With jump speed 9 and gravity 20, a tap peaks near 0.5 + 81 / 40, about 2.5.
        // Holding halves gravity on the way up, giving about 0.5 + 81 / 20, near 4.5.
        float Jump(bool held)
        {
            Do("wait 2");
            Assert.Equal(0.5f, body.transform.position.y, 2);
            motor.inputJump = true;
            motor.holdingInputJump = held;
            float peak = 0;
            for (int i = 0; i < 120; i++)
            {
                Engine.Step(1 / 60f);
                motor.inputJump = false;
                peak = System.Math.Max(peak, body.transform.position.y);
            }
            Assert.Equal(0.5f, body.transform.position.y, 2);
            return peak;
        }
        float tapped = Jump(false);
        Assert.True(tapped > 1.5f);
        Assert.True(Jump(true) > tapped + 0.5f);
    }

    [Fact]
    public void MenuStartsTheGameAndRateOpensTheStorePage()
    {
        // wait 0.1 lets Awake and Start run before the clicks. The expected store address carries
        // the Bundle_Id set in Example.
        Do("wait 0.1", "click Rate", "click StartGame");
        Assert.Equal("OpenURL https://play.google.com/store/apps/details?id=com.example.catch&hl=ru", Engine.log[^2]);
        Assert.Equal("LoadLevel Game", Engine.log[^1]);
        Assert.NotNull(Find("Map"));
        Assert.Null(Find("Menu"));
    }

    [Fact]
    public void ConsentPanelsFollowTheChoicesAndSavedOnesHideThem()
    {
        Do("wait 0.1");
        Assert.True(Find("PanelGdpr").activeSelf && Find("PanelAds").activeSelf);
        Do("click GdprAccept");
        Assert.False(Find("PanelGdpr").activeSelf);
        Assert.True(Find("PanelAds").activeSelf);
        Do("click AdsTrue");
        Assert.False(Find("PanelAds").activeSelf);
        // LoadLevel clears only objects, so PlayerPrefs keeps the saved choices, and they hide
        // both panels on the second visit.
        Do("load Menu", "wait 0.1");
        Assert.False(Find("PanelGdpr").activeSelf || Find("PanelAds").activeSelf);
        Do("click OpenPrivacy", "click OpenTerms");
        Assert.Equal(new[] { "OpenURL https://example.com/privacy", "OpenURL https://example.com/terms" }, Engine.log.TakeLast(2));
    }

    [Fact]
    public void DecliningAdsIsSavedAndHidesBothPanelsAtTheNextMenu()
    {
        Do("wait 0.1", "click GdprAccept", "click AdsFalse");
        Assert.False(Find("PanelAds").activeSelf);
        Do("load Menu", "wait 0.1");
        Assert.False(Find("PanelGdpr").activeSelf || Find("PanelAds").activeSelf);
        // Ad type 3 is INTERSTITIAL 1 and REWARDED_VIDEO 2 combined. False is the declined consent
        // read back at the next menu.
        Assert.Equal("Appodeal.initialize example-app-key 3 False", Engine.log.Last());
    }

    [Fact]
    public void AdsStartWithTheSavedConsentStayAcrossLoadsAndResumeOnFocus()
    {
        Do("wait 0.1");
        // Skip(1) passes over the LoadLevel Menu entry that Start wrote after Reset cleared the
        // log.
        Assert.Equal(new[] { "Appodeal.setAutoCache 1 True", "Appodeal.setAutoCache 2 True", "Appodeal.initialize example-app-key 3 False" }, Engine.log.Skip(1));
        Do("click GdprAccept", "click AdsTrue", "click StartGame", "focus");
        // Ads survives LoadLevel Game, which drops every object not marked kept.
        Assert.NotNull(Find("Ads"));
        Assert.Equal("Appodeal.onResume", Engine.log.Last());
        Do("load Menu", "wait 0.1");
        Assert.Equal("Appodeal.initialize example-app-key 3 True", Engine.log.Last());
    }

    [Fact]
    public void PromoBannerShowsAfterASecondAndHidesOnCloseAndClick()
    {
        // The canvas stays off until one second has passed: 54 steps (0.9 s) leave it off, and 12
        // more (1.1 s) turn it on.
        Canvas canvas = Find("Banner").GetComponent<Canvas>();
        Do("wait 0.9");
        Assert.False(canvas.enabled);
        Do("wait 0.2");
        Assert.True(canvas.enabled);
        Do("click OnCloseButton");
        Assert.False(canvas.enabled);
        Do("load Menu", "wait 1.1", "click OnBannerClick");
        // The reload made a new Banner object, so it has to be found again.
        canvas = Find("Banner").GetComponent<Canvas>();
        Assert.False(canvas.enabled);
        Assert.Equal("OpenURL https://play.google.com/store/apps/details?id=com.example.catchgame&hl=ru", Engine.log.Last());
    }

    [Fact]
    public void EscapePausesAndResumesAndTabFreesTheCursor()
    {
        Do("click StartGame", "wait 0.1");
        // One label sits at the middle of the stub's 800 by 600 screen.
        Assert.Equal(new[] { "+ at (400, 300)" }, Engine.labels);
        Do("press Escape", "wait 0.1");
        // While paused, each step adds only 1/60 × 0.0001 s to Time.time, and nothing is drawn.
        Assert.Equal(0.0001f, Time.timeScale);
        Assert.True(CFCursor.visible && !CFScreen.lockCursor);
        Assert.Empty(Engine.labels);
        Do("press Escape", "wait 0.1");
        Assert.Equal(1f, Time.timeScale);
        Assert.True(!CFCursor.visible && CFScreen.lockCursor);
        Assert.NotEmpty(Engine.labels);
        Do("press Tab", "wait 0.1");
        Assert.True(CFCursor.visible && !CFScreen.lockCursor);
    }

    [Fact]
    public void MouseTurnsTheCameraAndPitchStopsAtTheClamp()
    {
        Do("click StartGame");
        Transform camera = Find("Camera").transform;
        // A pitch of -10 reads back as 350, since eulerAngles wraps into 0 to 360. A mouse command
        // counts for the next step only, so each one is a single turn.
        camera.rotation = Quaternion.Euler(-10, 0, 0);
        Do("wait 0.1", "mouse 2 0", "wait 1");
        Assert.Equal(10f, camera.eulerAngles.y, 1);
        Assert.Equal(350f, camera.eulerAngles.x, 1);
        // The large move pins the pitch at its limit, so the small move after it starts from that
        // limit.
        Do("mouse 0 -100", "wait 1", "mouse 0 10", "wait 1");
        Assert.Equal(40f, camera.eulerAngles.x, 1);
    }

    [Fact]
    public void PokeballFliesAlongTheCameraAndWaitsOutItsCooldown()
    {
        Do("click StartGame");
        // At yaw 90 the camera faces +x, so the ball should travel along x and keep the 0.5 z of
        // PointGo.
        Find("Camera").transform.rotation = Quaternion.Euler(0, 90, 0);
        Do("wait 0.1", "press Pokeball", "wait 0.5");
        GameObject ball = Find("PokeBall(Clone)");
        Assert.True(ball.transform.position.x > 5);
        Assert.Equal(0.5f, ball.transform.position.z, 3);
        Assert.False(Find("BallIcon").activeSelf);
        // A press during the cooldown spawns no second ball. By 4.5 s after the throw, the first
        // ball is gone and the icon is active again.
        Do("press Pokeball", "wait 1");
        Assert.Single(Engine.objects, o => o.name == "PokeBall(Clone)");
        Do("wait 3");
        Assert.Null(Find("PokeBall(Clone)"));
        Assert.True(Find("BallIcon").activeSelf);
    }

    [Fact]
    public void BallCatchesTheCreatureItHits()
    {
        // The camera faces +z by default, where Creature0 stands 10 units out.
        Do("click StartGame", "wait 0.1", "press Pokeball", "wait 0.5");
        Assert.NotNull(Find("Creature0"));
        Do("wait 1");
        Assert.InRange(Find("Creature0").transform.localScale.x, 0.5f, 0.9f);
        Do("wait 2.5");
        Assert.Null(Find("Creature0"));
        Assert.NotNull(Find("Creature90"));
    }

    [Fact]
    public void CreaturesWalkTheirHeadingsAndHop()
    {
        Do("click StartGame");
        // Yaw -180 is a different quaternion from 180 but the same heading, so Creature180 must
        // still walk its line.
        Find("Creature180").transform.rotation = Quaternion.Euler(0, -180, 0);
        Do("wait 2");
        foreach (float angle in new[] { 0f, 90f, 180f, -90f })
        {
            // Two seconds of walking from 10 out should reach 16 along each heading, with the
            // floor holding the creatures at height 0.5.
            Vector3 expected = Quaternion.Euler(0, angle, 0) * Vector3.forward * 16 + Vector3.up * 0.5f;
            Assert.True((Find("Creature" + angle).transform.position - expected).magnitude < 0.1f, "Creature" + angle);
        }
        // Stopped by the block at z = 25 until the next 3 s check finds it stuck, then over it.
        Do("wait 6");
        Assert.InRange(Find("Creature0").transform.position.z, 24f, 24.2f);
        Do("wait 3");
        Assert.True(Find("Creature0").transform.position.z > 26);
    }

    [Fact]
    public void CreaturePastABoundTurnsBackAndStaysInItsSquare()
    {
        Do("click StartGame");
        // The creature is placed past x 50. After a minute, every creature must be back within 51
        // on both axes and still above the floor.
        Find("Creature90").transform.position = new Vector3(55, 0.5f, 0);
        Do("wait 60");
        foreach (float angle in new[] { 0f, 90f, 180f, -90f })
        {
            Vector3 position = Find("Creature" + angle).transform.position;
            Assert.True(System.Math.Abs(position.x) <= 51 && System.Math.Abs(position.z) <= 51 && position.y > 0.45f, "Creature" + angle);
        }
    }
}
