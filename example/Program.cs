// The host's part: what Unity's scenes would hold. Scene "Main" holds the "Main Camera"; the boot scene
// holds the "Launch" object, which starts the game. The stand-in's player then runs the typed commands.
using UnityEngine;

StandInPlayer.RegisterScene("Main", () =>
{
    GameObject cameraGO = new GameObject("Main Camera");
    cameraGO.tag = "MainCamera";
    Camera camera = cameraGO.AddComponent<Camera>();
    camera.orthographic = true;
    cameraGO.transform.position = new Vector3(0, 0, -10);
});
return StandInPlayer.Run(args, "Main", () => new GameObject("Launch").AddComponent<Launch>());
