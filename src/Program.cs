/*
 * Simulates many games of a dice game called Winds of Fortune with a chosen play style, then
 * prints net funds and outcome tallies. Main reads a game count and a style key. For each game it
 * hands a fresh four-die array to RollDice, which rolls, prints, and recurses with some dice held.
 * The recursion stops at a win, a fate-die loss, or once three rolls have passed. RollDice calls
 * CheckForWin only when all four dice show one face, and CheckForWin adds the payout to the shared
 * winnings. Every total lives in a static field that calls update and Main reads once at the end.
 */
using System;
using System.Linq;

namespace WindsOfFortuneTest
{
    class Program
    {
        /// <summary>
        /// Per-combination win tallies, each raised by one in CheckForWin when that combination
        /// pays out. They are never reset, so they span every game of the run.
        /// </summary>
        public static int iTotalRegicides = 0;
        public static int iTotalGreatGames = 0;
        public static int iTotalLettsOfMark = 0;
        public static int iTotalKnightsWager = 0;
        public static int iTotalTradeWinds = 0;
        public static int iTotalWindsOfFortune = 0;
        public static int iTotalWindfall = 0;
        /// <summary>
        /// Net change in funds across all games. CheckForWin adds payouts, and RollDice subtracts 1
        /// for a failed third roll and 2 for a King of Dace loss. For example, 10 games with -5
        /// here report 20 starting funds and 15 ending funds.
        /// </summary>
        public static int iWinnings = 0;
        public static int iOneRoundWins = 0;
        static void Main(string[] args)
        {
            string sInput = "";
            int iGames = 0;
            char cPlayStyle;
            // Accepted style keys in either case; any other key repeats the prompt.
            char[] charArray = new char[] { 'A', 'a', 'C', 'c', 'S', 's', 'E', 'e' };
            bool bInvalidInput = false;
            int iResult = 0;
            int iWins = 0;
            int iLosses = 0;
            // Outcome counts for the final report, one per game, chosen by the value RollDice
            // returns.
            int iKoDLoss = 0;
            //Ask how many games the program should play.
            do
            {
                Console.WriteLine("Please enter the number of games you would like the computer to play:");
                sInput = Console.ReadLine();
                try
                {
                    // Any integer is accepted, including zero or a negative, in which case the
                    // game loop below runs no times and only the report prints.
                    iGames = Convert.ToInt32(sInput);
                    bInvalidInput = false;
                }
                catch (FormatException)
                {
                    Console.WriteLine("Error: The input is not a valid integer.");
                    bInvalidInput = true;
                }
                catch (OverflowException)
                {
                    Console.WriteLine("Error: The number is too large or too small.");
                    bInvalidInput = true;
                }
            } while (bInvalidInput == true);

            //ask what play-style the program should play
            do
            {
                Console.WriteLine("Please enter the playstyle of the Computer (A For Aggressive, C for Conservative, S for Strategic, or E for Exit:");
                // ReadKey takes a single key without Enter and echoes it, so the next message
                // follows on the same console line.
                cPlayStyle = Console.ReadKey().KeyChar;
                if (!charArray.Contains(cPlayStyle))
                {
                    Console.WriteLine("Please enter a valid selection.");
                }
            } while (!charArray.Contains(cPlayStyle));

            //Game Loop
            Console.WriteLine("\r\n\r\n");
            // Choosing E skips both the games and the report, so the program just ends.
            if (!(cPlayStyle == 'e' || cPlayStyle == 'E'))
            {
                for (int x = 0; x < iGames; x++)
                {
                    //Start a game of Winds of Fortune
                    int[] iMasterDice = new int[4] { 0, 0, 0, 0 };
                    int iBlackDice = 0;
                    int iRollNumber = 1;

                    // Each game starts with all four dice at 0, meaning not yet rolled, so the
                    // first call rolls every die. The black dice value of 0 is replaced inside
                    // RollDice before it is read.
                    iResult = RollDice(iMasterDice, iBlackDice, iRollNumber, cPlayStyle);

                    // RollDice returns 1 for a win, 2 for running out of rolls and 3 for a King of
                    // Dace loss; any other value reaches the default branch.
                    switch (iResult)
                    {
                        case 1:
                            //win detected
                            iWins += 1;
                            break;
                        case 2:
                            //three dice roll
                            iLosses += 1;
                            break;
                        case 3:
                            //King of Dace
                            iKoDLoss += 1;
                            break;
                        default:
                            Console.WriteLine("Something has gone horribly wrong");
                            break;

                    }


                }

                Console.WriteLine("\r\n\r\n--------------------------------------");
                // Starting funds count 2 per game played, and ending funds add the net iWinnings
                // from all games.
                Console.WriteLine("     Initial starting funds: " + Convert.ToString(iGames * 2));
                Console.WriteLine("               Ending funds: " + Convert.ToString((iGames * 2) + iWinnings));
                Console.WriteLine("--------------------------------------");
                Console.WriteLine("                 Total Wins: " + Convert.ToString(iWins));
                Console.WriteLine("      Total Standard Losses: " + Convert.ToString(iLosses));
                Console.WriteLine("  Total King of Dace Losses: " + Convert.ToString(iKoDLoss));
                // This count covers both wins on roll 1 and King of Dace losses on roll 1.
                Console.WriteLine("          Round 1 Wins/Loss: " + Convert.ToString(iOneRoundWins));
                Console.WriteLine("--------------------------------------");
                Console.WriteLine("       Total # of Regicides: " + Convert.ToString(iTotalRegicides));
                Console.WriteLine("     Total # of Great Games: " + Convert.ToString(iTotalGreatGames));
                Console.WriteLine("   Total # of Letts of Mark: " + Convert.ToString(iTotalLettsOfMark));
                Console.WriteLine(" Total # of Knight's Wagers: " + Convert.ToString(iTotalKnightsWager));
                Console.WriteLine("     Total # of Trade Winds: " + Convert.ToString(iTotalTradeWinds));
                Console.WriteLine("Total # of Winds of Fortune: " + Convert.ToString(iTotalWindsOfFortune));
                Console.WriteLine("       Total # of Windfalls: " + Convert.ToString(iTotalWindfall));

            }



        }
        /// <summary>
        /// Plays one roll of a game and recurses for the next. iDice holds each die as 0 (to roll),
        /// 1 wind, 2 suit or 3 tarot, and is changed in place, so held faces carry into the
        /// recursive call. The iBlackDice argument is overwritten before it is read. Returns 1 for
        /// a win, 2 when a fourth call is reached, 3 when the fate die shows 1, or otherwise
        /// whatever the deeper call returned.
        /// </summary>
        public static int RollDice(int[] iDice, int iBlackDice, int iRollNumber, char cPlayStyle)
        {
            int iReturnValue = 0;
            // Every call, including every recursive reroll, draws from the one shared generator, so
            // no roll or game starts again from the same seed.
            Random random = Random.Shared;
            // Face tallies for this roll only, counting both fresh and held dice; the style logic
            // below decides what to hold from them.
            int iWindCount = 0;
            int iSuitCount = 0;
            int iTarotCount = 0;
            string[] sDiceResults = { "", "", "", "" };

            // Three rolls are allowed. Calls with roll numbers 1 to 3 play, and the fourth call
            // lands in the else branch as a standard loss.
            if (iRollNumber <= 3)
            {
                // The fate die is rerolled on every roll, so a 1 can end the game on any roll,
                // even after dice have been held.
                iBlackDice = random.Next(1, 7); //Determines fate for play

                if (iBlackDice != 1) //King of Dace?
                {
                    for (int x = 0; x < iDice.Length; x++)
                    {
                        // Only dice cleared to 0 are rolled; held dice keep their face and are
                        // just counted.
                        if (iDice[x] == 0)
                        {
                            iDice[x] = random.Next(1, 7);

                            // The six raw faces map to three with weights 3:2:1. For example, a
                            // raw 5 becomes 2 and is shown as S, and a raw 6 becomes 3 (T).
                            switch (iDice[x])
                            {
                                case 1:
                                case 2:
                                case 3:
                                    iDice[x] = 1;
                                    sDiceResults[x] = "W";
                                    iWindCount += 1;
                                    break;
                                case 4:
                                case 5:
                                    iDice[x] = 2;
                                    sDiceResults[x] = "S";
                                    iSuitCount += 1;
                                    break;
                                case 6:
                                    iDice[x] = 3;
                                    sDiceResults[x] = "T";
                                    iTarotCount += 1;
                                    break;
                            }
                        }
                        else
                        {
                            switch (iDice[x])
                            {
                                case 1:
                                    iWindCount += 1;
                                    sDiceResults[x] = "W";
                                    break;
                                case 2:
                                    iSuitCount += 1;
                                    sDiceResults[x] = "S";
                                    break;
                                case 3:
                                    iTarotCount += 1;
                                    sDiceResults[x] = "T";
                                    break;
                            }

                        }
                    }
                    // Held dice are listed along with fresh ones, so each line shows the full hand
                    // for that roll.
                    Console.WriteLine("Roll #:" + Convert.ToString(iRollNumber) + " 1:" + sDiceResults[0] + " 2:" + sDiceResults[1] + " 3:" + sDiceResults[2] + " 4:" + sDiceResults[3] + " Fate:" + Convert.ToString(iBlackDice));

                    // The incremented value is what the deeper call receives as its roll number
                    // and what CheckForWin sees.
                    iRollNumber += 1;
                    switch (cPlayStyle)
                    {
                        //CheckToSeeIfAggressiveWins
                        case 'A':
                        case 'a':
                            // CheckForWin is asked only when all four dice match. Four winds or
                            // four suits always pay here, since the fate die is not 1. Four tarots
                            // pay only with a fate of 6; otherwise iReturnValue stays 0 and the
                            // reroll logic runs.
                            if (iWindCount == 4 || iSuitCount == 4 || iTarotCount == 4)
                            {
                                iReturnValue = CheckForWin(iWindCount, iSuitCount, iTarotCount, iBlackDice, iRollNumber);
                                // After the increment, a value of 2 means the win came on roll 1.
                                if (iRollNumber == 2 && iReturnValue == 1)
                                    iOneRoundWins += 1;
                            }

                            // Aggressive holds tarots first, then suits, then winds. With four
                            // dice and three faces, at least one face appears twice, so one branch
                            // recurses. Once a recursive call returns a nonzero result, the later
                            // iReturnValue == 0 checks skip the remaining branches.
                            if (iReturnValue == 0)
                            {
                                if (iTarotCount >= 2 && iReturnValue == 0)
                                {
                                    // Clearing every non-tarot die to 0 marks it for the next roll
                                    // while the tarots stay held, e.g. T T W S becomes 3 3 0 0.
                                    for (int x = 0; x < iDice.Length; x++)
                                    {
                                        if (iDice[x] != 3)
                                            iDice[x] = 0;
                                    }
                                    // Four tarots reach here only when the fate die was not 6.
                                    // Without this, all four dice stay held and the next roll
                                    // changes only the fate die; freeing index 3 rerolls that one
                                    // die.
                                    if (iTarotCount == 4)
                                        iDice[3] = 0;
                                    iReturnValue = RollDice(iDice, iBlackDice, iRollNumber, cPlayStyle);
                                }
                                if (iSuitCount >= 2 && iReturnValue == 0)
                                {
                                    for (int x = 0; x < iDice.Length; x++)
                                    {
                                        if (iDice[x] != 2)
                                            iDice[x] = 0;
                                    }
                                    iReturnValue = RollDice(iDice, iBlackDice, iRollNumber, cPlayStyle);
                                }
                                if (iWindCount >= 2 && iReturnValue == 0)
                                {
                                    for (int x = 0; x < iDice.Length; x++)
                                    {
                                        if (iDice[x] != 1)
                                            iDice[x] = 0;
                                    }
                                    iReturnValue = RollDice(iDice, iBlackDice, iRollNumber, cPlayStyle);
                                }
                            }

                            break;

                        //CheckToSeeIfConservativeWins
                        case 'C':
                        case 'c':
                            if (iWindCount == 4 || iSuitCount == 4 || iTarotCount == 4)
                            {
                                iReturnValue = CheckForWin(iWindCount, iSuitCount, iTarotCount, iBlackDice, iRollNumber);
                                if (iRollNumber == 2 && iReturnValue == 1)
                                    iOneRoundWins += 1;
                            }

                            // Conservative holds winds first, then suits, and never holds tarots.
                            if (iReturnValue == 0)
                            {

                                if (iWindCount >= 2 && iReturnValue == 0)
                                {
                                    for (int x = 0; x < iDice.Length; x++)
                                    {
                                        if (iDice[x] != 1)
                                            iDice[x] = 0;
                                    }
                                    iReturnValue = RollDice(iDice, iBlackDice, iRollNumber, cPlayStyle);
                                }
                                if (iSuitCount >= 2 && iReturnValue == 0)
                                {
                                    for (int x = 0; x < iDice.Length; x++)
                                    {
                                        if (iDice[x] != 2)
                                            iDice[x] = 0;
                                    }
                                    iReturnValue = RollDice(iDice, iBlackDice, iRollNumber, cPlayStyle);
                                }
                                // Reached only when neither winds nor suits came in pairs, which
                                // with four dice means at least two tarots. Keeping only winds
                                // rerolls the rest; e.g. T T T W keeps the one wind and rerolls
                                // three dice, and four tarots are all rerolled.
                                if (iReturnValue == 0)
                                {
                                    for (int x = 0; x < iDice.Length; x++)
                                    {
                                        if (iDice[x] != 1)
                                            iDice[x] = 0;
                                    }
                                    iReturnValue = RollDice(iDice, iBlackDice, iRollNumber, cPlayStyle);
                                }
                            }
                            break;

                        //CheckToSeeIfStrategicWins
                        case 'S':
                        case 's':
                            if (iWindCount == 4 || iSuitCount == 4 || iTarotCount == 4)
                            {
                                iReturnValue = CheckForWin(iWindCount, iSuitCount, iTarotCount, iBlackDice, iRollNumber);
                                if (iRollNumber == 2 && iReturnValue == 1)
                                    iOneRoundWins += 1;
                            }

                            // Strategic holds tarots only at three or more, then winds, then
                            // suits, and otherwise keeps just the winds.
                            if (iReturnValue == 0)
                            {
                                if (iTarotCount >= 3 && iReturnValue == 0)
                                {
                                    for (int x = 0; x < iDice.Length; x++)
                                    {
                                        if (iDice[x] != 3)
                                            iDice[x] = 0;
                                    }
                                    if (iTarotCount == 4)
                                        iDice[3] = 0;
                                    iReturnValue = RollDice(iDice, iBlackDice, iRollNumber, cPlayStyle);
                                }
                                // Two tarots do not qualify above, so a hand like T T W W holds
                                // the winds here.
                                if (iWindCount >= 2 && iReturnValue == 0)
                                {
                                    for (int x = 0; x < iDice.Length; x++)
                                    {
                                        if (iDice[x] != 1)
                                            iDice[x] = 0;
                                    }
                                    iReturnValue = RollDice(iDice, iBlackDice, iRollNumber, cPlayStyle);
                                }
                                if (iSuitCount >= 2 && iReturnValue == 0)
                                {
                                    for (int x = 0; x < iDice.Length; x++)
                                    {
                                        if (iDice[x] != 2)
                                            iDice[x] = 0;
                                    }
                                    iReturnValue = RollDice(iDice, iBlackDice, iRollNumber, cPlayStyle);
                                }
                                // Reached only with two tarots, one wind and one suit. The single
                                // wind is kept and the other three dice are rerolled.
                                if (iReturnValue == 0)
                                {
                                    for (int x = 0; x < iDice.Length; x++)
                                    {
                                        if (iDice[x] != 1)
                                            iDice[x] = 0;
                                    }
                                    iReturnValue = RollDice(iDice, iBlackDice, iRollNumber, cPlayStyle);
                                }
                            }
                            break;
                    }
                }
                else
                {
                    // This runs before any increment, so a value of 1 means the King of Dace came
                    // on roll 1. It is counted with the early wins.
                    if (iRollNumber == 1)
                        iOneRoundWins += 1;
                    Console.WriteLine("Loss Via King of Dace");
                    // A King of Dace costs 2, twice a standard loss, and ends the game regardless
                    // of what is held.
                    iWinnings += -2;
                    iReturnValue = 3;
                }
            }
            else
            {
                // This fourth call, after three rolls without a win, costs 1 and rolls nothing.
                Console.WriteLine("Loss Via failure to assemble winning combo");
                iWinnings += -1;
                iReturnValue = 2;
            }




            return iReturnValue;

        }

        /// <summary>
        /// Pays out a four-of-a-kind hand according to the fate die, adding to iWinnings and the
        /// matching tally. iRollNumber arrives already incremented, so 2 means the first roll,
        /// which pays double. Returns 1 on a payout and 0 otherwise: a fate of 1 matches no case,
        /// and four tarots pay only with a fate of 6. Only one of the three face counts can be 4,
        /// so at most one block runs.
        /// </summary>
        public static int CheckForWin(int iWinds, int iSuits, int iTarot, int iBlackDice, int iRollNumber)
        {
            int iResult = 0;
            if (iWinds == 4)
            {

                // Higher fate values pay at least as much. For example, four winds with fate 5 add
                // 4 on the first roll and 2 on a later roll.
                switch (iBlackDice)
                {
                    case 2:
                    case 3:
                        iTotalWindfall += 1;
                        if (iRollNumber == 2)
                            iWinnings += 2;
                        else
                            iWinnings += 1;
                        iResult = 1;
                        Console.WriteLine("Win via Windfall!");
                        break;
                    case 4:
                    case 5:
                        iTotalWindsOfFortune += 1;
                        if (iRollNumber == 2)
                            iWinnings += 4;
                        else
                            iWinnings += 2;
                        iResult = 1;
                        Console.WriteLine("Win via Winds of Fortune!");
                        break;
                    case 6:
                        iTotalTradeWinds += 1;
                        if (iRollNumber == 2)
                            iWinnings += 4;
                        else
                            iWinnings += 2;
                        Console.WriteLine("Win via Trade Winds!");
                        iResult = 1;
                        break;
                }
            }

            if (iSuits == 4)
            {
                // Suit wins pay more than wind wins at each fate level, from 3 up to 5, doubled on
                // the first roll.
                switch (iBlackDice)
                {
                    case 2:
                    case 3:
                        iTotalKnightsWager += 1;
                        if (iRollNumber == 2)
                            iWinnings += 6;
                        else
                            iWinnings += 3;
                        Console.WriteLine("Win via Knight's Wager!!");
                        iResult = 1;
                        break;
                    case 4:
                    case 5:
                        iTotalLettsOfMark += 1;
                        if (iRollNumber == 2)
                            iWinnings += 8;
                        else
                            iWinnings += 4;
                        Console.WriteLine("Win via Letter of Mark!!");
                        iResult = 1;
                        break;
                    case 6:
                        iTotalGreatGames += 1;
                        if (iRollNumber == 2)
                            iWinnings += 10;
                        else
                            iWinnings += 5;
                        Console.WriteLine("Win via The Great Game!!");
                        iResult = 1;
                        break;
                }
            }

            // Regicide needs both four tarots and a fate of 6; it pays 20, or 40 on the first
            // roll.
            if (iTarot == 4 && iBlackDice == 6)
            {
                iTotalRegicides += 1;
                if (iRollNumber == 2)
                    iWinnings += 40;
                else
                    iWinnings += 20;
                Console.WriteLine("Win via Regicide!!!");
                iResult = 1;
            }

            return iResult;
        }
    }
}
