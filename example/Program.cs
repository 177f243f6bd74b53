// The start: plays one level as a player would, printing what the player sees.
using System;
using UnityEngine;

public static class Program
{
    public static void Main()
    {
        var level = new Level();
        var c = level.control;
        level.Start();
        level.resume.enabled = true;     // the player clicks resume
        bool died = false, jumped = false;
        for (int frame = 0; frame < 3000 && !c.end; frame++)
        {
            Input.Release(KeyCode.UpArrow);
            died |= c.death;
            if (died && !c.respawn && !jumped && level.player.transform.position.x > 16)
            {
                Input.Press(KeyCode.UpArrow);    // over the deathZone on the second try
                jumped = true;
            }
            level.Frame();
            if (frame % 100 == 0)
                Console.WriteLine($"x {level.player.transform.position.x,5:F1}  {c.moneyText.text}  {c.timeText.text}  {c.specialText.text}");
        }
        level.Frames(10);
        Console.WriteLine($"Results: {c.punteggi[0].text}  {c.punteggi[1].text} s  {c.punteggi[2].text}");
        Console.WriteLine($"Stars: time {c.stelle[0].active}, coins {c.stelle[1].active}, specials {c.stelle[2].active}");
        Console.WriteLine($"Saved: MoneteGioco {PlayerPrefs.GetInt("MoneteGioco")}, StelleGioco {PlayerPrefs.GetInt("StelleGioco")}");
    }
}
