// Host example: does the engine's part. It loads StartScene (or the scene named as the argument), reads
// lines of key names and a frame count from standard input, holds those keys for that many frames, and
// prints what the game shows after each line: the bodies, the paddles and the texts. In StartScene, 1
// and 2 are the menu's two buttons.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

Scenes.Register();
try
{
    SceneManager.LoadScene(args.Length > 0 ? args[0] : "StartScene");
}
catch (ArgumentException e)
{
    Console.Error.WriteLine(e.Message);
    return 1;
}
Print();
string line;
while ((line = Console.ReadLine()) != null)
{
    var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    try
    {
        if (SceneManager.GetActiveScene().name == "StartScene" && (line.Trim() == "1" || line.Trim() == "2"))
            Object.FindObjectsOfType<WavongSceneManager>()[0].ChangeScene(int.Parse(line) - 1);
        else
            Engine.Run(words.Length > 0 && int.TryParse(words[^1], out int frames) ? frames : 1,
                words.Where(w => !int.TryParse(w, out _)).Select(Enum.Parse<KeyCode>).ToArray());
    }
    catch (ArgumentException e)
    {
        Console.Error.WriteLine(e.Message);
        continue;
    }
    Print();
}
return 0;

static void Print()
{
    var camera = Camera.main;
    Console.WriteLine($"{SceneManager.GetActiveScene().name} t={Time.time:F2} camera z={(camera == null ? 0 : camera.transform.eulerAngles.z):F0}");
    foreach (var body in Object.FindObjectsOfType<Rigidbody2D>())
        Console.WriteLine($"  {body.gameObject.name} at {(Vector2)body.transform.position} v {body.velocity} colour {body.GetComponent<SpriteRenderer>()?.color}");
    foreach (var paddle in GameObject.FindGameObjectsWithTag("Player"))
        Console.WriteLine($"  {paddle.name} at {(Vector2)paddle.transform.position}");
    foreach (var text in Object.FindObjectsOfType<Text>().Where(t => t.text != ""))
        Console.WriteLine($"  {text.gameObject.name}: {text.text}");
}
