/*
 * A ShowMessage variant for unlocks. Before fading in, it builds one sentence from GameInfo's
 * recent unlock list and writes it to the label and its shadow. Each entry is sorted into race,
 * time-attack or board ranges by its place in the Unlock enum. Its text key is then found by
 * offset from a StringConsts base, so both enums must keep matching order. A board unlock takes
 * priority over the rest.
 */
using System;
using UnityEngine;

public class ShowUnlock : ShowMessage
{
    public GuiLabel unlockSpecs, unlockSpecsShadow;
    public override void Show()
    {
        // With no recent unlocks it returns before base.Show, so state does not change and nothing
        // is shown.
        if (GameInfo.lastUnlockedCount == 0)
            return;

        bool nextBoard = false;
        bool nextRace = false;
        bool nextTA = false;
        StringConsts boards = StringConsts.NOT_DEF;
        StringConsts races = StringConsts.NOT_DEF;
        StringConsts tas = StringConsts.NOT_DEF;

        for (int i = 0; i < GameInfo.lastUnlockedCount; i++)
        {
            // Relies on race values coming before time-attack values, with boards after both.
            if (GameInfo.lastUnlocked[i] <= GameInfo.Unlock.RaceFinal)
            {
                nextRace = true;
                // Offset from the first round, so RaceFirstRound + 2 maps to UNLOCK_ROUTE + 2; a
                // later entry of the same kind replaces an earlier one.
                races = (StringConsts)((int)StringConsts.UNLOCK_ROUTE + 
                            (GameInfo.lastUnlocked[i] - GameInfo.Unlock.RaceFirstRound));
            }
            else if (GameInfo.lastUnlocked[i] <= GameInfo.Unlock.TimeAttackFinal)
            {
                nextTA = true;
                tas = (StringConsts)((int)StringConsts.UNLOCK_ROUTE + 
                            (GameInfo.lastUnlocked[i]-GameInfo.Unlock.TimeAttackFirstRound));
            }
            else
            {
                nextBoard = true;
                // Board1 maps to COLOR_RED, and each later board maps to the next StringConsts
                // entry.
                boards = (StringConsts)((int)StringConsts.COLOR_RED + 
                                (GameInfo.lastUnlocked[i] - GameInfo.Unlock.Board1));
            }
        }

        String aux = Strings.Get(StringConsts.UNLOCK_SPEC) + " ";
        if (nextBoard)
        {
            // When a board was unlocked, any race or time-attack unlocks are left out of the
            // sentence.
            aux += Strings.Get(boards) + " " + Strings.Get(StringConsts.UNLOCK_BOARD);
        }
        else if (nextRace && nextTA)
        {
            aux += Strings.Get(races) + " " + Strings.Get(StringConsts.UNLOCK_RACE) + " " +
                Strings.Get(StringConsts.UNLOCK_AND) + " " + Strings.Get(tas) + " " +
                Strings.Get(StringConsts.UNLOCK_TIME_ATTACK);
        }
        else if (nextRace)
        {
            aux += Strings.Get(races) + " " + Strings.Get(StringConsts.UNLOCK_RACE);
        }
        else if (nextTA)
        {
            aux += Strings.Get(tas) + " " + Strings.Get(StringConsts.UNLOCK_TIME_ATTACK);
        }

        unlockSpecs.SetText(aux);
        unlockSpecsShadow.SetText(aux);

        base.Show();
    }
}
