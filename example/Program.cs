// One short example of CalvoRoHandle, the SDK's typed API for a game's scripts: init, coin-change event, user info,
// coins, key-value store, ranking and remote time, on the scene that host/ builds (see README.md).
using System;
using System.Globalization;
using System.IO;
using Dranovex.CalvoRo;
using UnityEngine;

public static class Program
{
    public static int Main(string[] args)
    {
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        string name = args.Length > 0 ? args[0] : "Ann";
        int coins = args.Length > 1 ? int.Parse(args[1]) : 30;
        string key = args.Length > 2 ? args[2] : "colour";
        string value = args.Length > 3 ? args[3] : "red";
        string data = Path.Combine(Path.GetTempPath(), "calvoro-example");
        Directory.CreateDirectory(data);

        // The host's part: the scene, its first second of frames; the game's own logs are left out.
        Driver.Output = line => { };
        var scene = Scene.Build(data, 0);
        Driver.Run(1);

        // A game script's part: init, then listen to coin changes.
        CalvoRoHandle.Init(0, "YOUR_APP_KEY", true, true, true, false, false, CAScreenOrientation.Portrait, false, 20);
        CalvoRoHandle.onCACoinChange += n => Console.WriteLine("coin-change event: " + n);

        // The user logs in and the platform grants coins, in the platform's own screens.
        Console.WriteLine("platform: " + scene.Platform.Login(name));
        Console.WriteLine("platform: " + scene.Platform.Grant(coins));
        Driver.Run(0.5f);

        var user = CalvoRoHandle.GetMyUserDetailInfo();
        Console.WriteLine("user: uid " + user.uid + ", nickname " + user.nickname + ", credit " + user.credit + ", guest " + user.guest);
        Console.WriteLine("coins: " + CalvoRoHandle.GetCurrentCredit());

        // Calls that the platform answers at a later frame.
        Action<Error> failed = e => Console.WriteLine("failed: " + e);
        CalvoRoHandle.SetKV(key, value, () => Console.WriteLine("set " + key), failed);
        CalvoRoHandle.GetKV(key, v => Console.WriteLine("read " + key + " = " + v), failed);
        CalvoRoHandle.GetRankList((ranked, info) =>
        {
            Console.WriteLine("ranking (" + name + (ranked ? " ranked" : " not ranked") + ", week ends in " + info.timeToWeekly + " s):");
            foreach (var r in info.ranks)
                Console.WriteLine("  " + r.rank + ". " + r.name + " " + r.score);
        }, failed);
        CalvoRoHandle.GetRemoteTime(t => Console.WriteLine("remote time: "
            + DateTimeOffset.FromUnixTimeSeconds(t.ts).ToString("yyyy-MM-dd HH:mm:ss") + " UTC, delay " + t.delay + " ms"), failed);
        Driver.Run(0.5f);

        foreach (var error in Driver.Errors)
            Console.WriteLine("EXCEPTION " + error);
        return Driver.Errors.Count == 0 ? 0 : 1;
    }
}
