/*
 * Builds a scene with a camera, a cannon and invader and shell bodies, then plays it from text
 * lines. Each line sets the input axes and keys and runs some frames. It then returns one line
 * giving the score, the cannon's position and tilt, the invader and shell positions, and any
 * ending that is showing. Build must run before Play, because Play finds the camera by name.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

// The host's part: the scene the editor would hold, played a line of input at a time.
public static class Program
{
    public static void Build(int enemyCount = 5)
    {
        var camera = new GameObject("Main Camera");
        var view = camera.AddComponent<Camera>();
        view.orthographicSize = 5;
        // Half-height 5 times 16/9 gives 80/9, about 8.9, which the tests expect as the right
        // bound.
        view.aspect = 16f / 9;
        var main = camera.AddComponent<MainCamera>();
        main.enemyCount = enemyCount;
        // Only the camera and cannon go to Scene.Load, so this invader body and the shell body get
        // no messages and stay out of the reports.
        main.invader = Body<Invader>("Invader", 0.5f).transform;
        main.ScoreText = new GameObject("Score").AddComponent<Text>();
        main.BadEnding = new GameObject("Bad Ending").AddComponent<SpriteRenderer>().gameObject;
        main.GoodEnding = new GameObject("Good Ending").AddComponent<SpriteRenderer>().gameObject;
        var cannon = Body<CannonScript>("Cannon", 0.5f);
        cannon.MoveSpeed = 10;
        cannon.RotateSpeed = 90;
        var shell = Body<Projectile>("CannonBall", 0.1f);
        shell.Speed = 10;
        cannon.Projectile = shell.transform;
        Scene.Load(camera, cannon.gameObject);
    }

    static T Body<T>(string tag, float radius) where T : MonoBehaviour, new()
    {
        var body = new GameObject(tag) { tag = tag };
        body.AddComponent<Collider>().radius = radius;
        return body.AddComponent<T>();
    }

    public static string Play(string line)
    {
        // An empty line splits to one empty word, so frames falls back to 1, while "20" runs
        // twenty frames with no input.
        var words = line.Trim().Split();
        if (!int.TryParse(words[0], out int frames)) frames = 1;
        // Both words of a pair cancel to 0, and a line without either word resets the axis, so
        // input never carries over between lines.
        Input.axes["Horizontal"] = (words.Contains("right") ? 1 : 0) - (words.Contains("left") ? 1 : 0);
        Input.axes["Rotate"] = (words.Contains("tiltright") ? 1 : 0) - (words.Contains("tiltleft") ? 1 : 0);
        for (int i = 0; i < frames; i++)
        {
            // Added again each frame because Scene.Frame clears the pressed keys at its end.
            if (words.Contains("space")) Input.keysDown.Add("space");
            Scene.Frame();
        }
        var main = GameObject.Find("Main Camera").GetComponent<MainCamera>();
        // Null once the cannon is gone from Scene.objects, which the report shows as "gone".
        var cannon = GameObject.Find("Cannon")?.GetComponent<Transform>();
        return $"{main.ScoreText.text} | cannon {(cannon == null ? "gone" : $"{F(cannon.position.x)} tilt {F(cannon.rotation.angle)}")}"
            + $" | invaders{At("Invader")} | shells{At("CannonBall")}{Shows(main.GoodEnding, "victory")}{Shows(main.BadEnding, "bad ending")}";
    }

    static string At(string tag) => string.Concat(Scene.objects.Where(g => g.tag == tag)
        .Select(g => g.GetComponent<Transform>().position).Select(p => $" {F(p.x)},{F(p.y)}"));

    static string Shows(GameObject image, string name) => image.GetComponent<SpriteRenderer>().enabled ? " | " + name : "";

    static string F(float value) => value.ToString("0.0", CultureInfo.InvariantCulture);

    static void Main(string[] args)
    {
        if (args.Length > 0) UnityEngine.Random.InitState(int.Parse(args[0]));
        Build();
        for (string line; (line = Console.ReadLine()) != null;) Console.WriteLine(Play(line));
    }
}
