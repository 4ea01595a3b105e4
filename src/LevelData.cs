/*
 * Holds the current level's layout in static fields and fills them from a level number.
 * SetLevelData runs one case per level and writes only the fields that case names, so all other
 * fields keep their previous values. Calling ResetLevelData first restores zero counts, false
 * flags and fresh arrays. Level 0 is rolled at random on each call, the other listed levels are
 * fixed, and any unlisted number changes nothing. The fixed levels fill the per-slot arrays from
 * index 1, which is why the literal arrays begin with a 0.
 */
using UnityEngine;

public class LevelData : MonoBehaviour
{
    public static int nmbrOfBullsEye = 0;
    /// <summary>
    /// One flag per board index, where 1 means that board moves; the 80 slots cover the highest
    /// index any case writes, which is 55.
    /// </summary>
    public static int[] isBullsEyeMovable = new int[80];

    public static int nmbrOfBalloons =0;

    public static int nmbrOfCoinBags = 0;
    /// <summary>
    /// Coins per bag slot. Several cases replace this with a shorter literal array, so Length can
    /// be as small as 2 until ResetLevelData allocates a new 10-slot array.
    /// </summary>
    public static int[] nmbrOfCoinsAtPos = new int[10];

    public static int nmbrOfArrowBags = 0;
    /// <summary>
    /// Arrows per bag slot; level 15 swaps in a 3-entry literal array.
    /// </summary>
    public static int[] nmbrOfArrowsAtPos = new int[10];

    public static int nmbrOfEvils = 0;

    /// <summary>
    /// Both balloon flags are only ever set to true in SetLevelData; only ResetLevelData clears
    /// them.
    /// </summary>
    public static bool isBlackBalloon = false;
    public static bool isGoldenBalloon = false;

	/// <summary>
	/// Shown text before any level is set.
	/// </summary>
	public static string desc = "Pop all the balloons as quickly as possible in 90 secs";

	/// <summary>
	/// Clears nothing itself. A level that sets no arrow bags leaves the arrow fields as an earlier
	/// call left them, so ResetLevelData has to run before this for a level to start from defaults.
	/// </summary>
	public static void SetLevelData(int levelNmbr)
    {
        switch(levelNmbr)
        {

            //Mini Games
			case 1001: desc = "Pop all the balloons as quickly as possible"; break;      
			// 90 Secs POP MODE
			case 0: 				
				// Randomized level: each call rolls new counts.
				desc = "Survive as long as possible and score maximum points..!!";
				// Unity's integer Random.Range excludes its upper bound, so this always yields 4.
				nmbrOfBullsEye = Random.Range(4,5);

				// 1 to 9 balloons, because the upper bound is excluded.
				nmbrOfBalloons = Random.Range(1,10);

				// Marks one board index from 1 to nmbrOfBullsEye as movable; with 4 boards that is
				// 1, 2, 3 or 4.
				isBullsEyeMovable[Random.Range(1,(nmbrOfBullsEye+1))]=1;

				nmbrOfCoinBags = Random.Range(0,2);
				// The roll is 0 or 1 bags, so the 10 coins land in slot 0 when no bag is rolled
				// and in slot 1 otherwise.
				nmbrOfCoinsAtPos[nmbrOfCoinBags] = 10;

				nmbrOfArrowBags = Random.Range(0,2);
				// Same pattern for arrows: 3 arrows go to slot 0 or slot 1, depending on the roll.
				nmbrOfArrowsAtPos[nmbrOfArrowBags] = 3;

			break;
            
            // Bullseye Levels...

            case 1:

				desc = "Hit 3 boards…!!";

                nmbrOfBullsEye = 3;
                
            break;

            case 2: 

				desc = "Hit 5 boards & 1 balloon…!!";

                nmbrOfBullsEye = 5;
                
                nmbrOfBalloons = 1;
                
                nmbrOfCoinBags = 1;
                nmbrOfCoinsAtPos[1] = 10;
                

            break;

            
            
            //Balloon Levels...

            case 3: 
				
				desc = "Hit 7 balloons…!!";

                nmbrOfBalloons= 7;
                
            break;

            
            case 4: 

				desc = "Hit 6 boards & 3 balloons…!!!";

                nmbrOfBullsEye = 6;

                nmbrOfBalloons = 3;

                nmbrOfCoinBags = 1;
                nmbrOfCoinsAtPos[1] = 10;

                nmbrOfArrowBags = 1;
                nmbrOfArrowsAtPos[1] = 2;

                // Stays true until ResetLevelData.
                isGoldenBalloon=true;

            break;

            
            case 5: 

				desc = "Hit 10 balloons…!!";

                nmbrOfBalloons = 10;
                
                nmbrOfCoinBags = 1;
                nmbrOfCoinsAtPos[1] = 10;

                nmbrOfArrowBags = 1;
                nmbrOfArrowsAtPos[1] = 2;

            break;

            
            case 6: 

				desc = "Hit 10 boards & 2 balloons…!!";

				nmbrOfBullsEye = 10;
				// Only the sixth of the ten boards moves.
				isBullsEyeMovable[6] = 1;

                nmbrOfBalloons = 2;
                
                nmbrOfCoinBags = 1;
                nmbrOfCoinsAtPos[1] = 30;

                nmbrOfArrowBags = 1;
                nmbrOfArrowsAtPos[1] = 2;

            break;

            
            case 7: 

				desc = "Hit 13 balloons…!!";

                nmbrOfBalloons = 13;

                nmbrOfCoinBags = 2;
                // Replaces the whole array: bag 1 holds 10 coins, bag 2 holds 50, and Length
                // becomes 3.
                nmbrOfCoinsAtPos = new int[] {0,10,50};

                isGoldenBalloon=true;

            break;
            
            
            case 8: 

				desc = "Hit 15 balloons…!!";

                nmbrOfBalloons = 15;
                
                nmbrOfCoinBags = 1;
                nmbrOfCoinsAtPos[1] = 30;

                nmbrOfArrowBags = 1;
                nmbrOfArrowsAtPos[1] = 5;

                isBlackBalloon=true;

            break;

            
            
            //Mixed Up Levels...

            case 9:

				desc = "Hit 14 boards & 3 balloons…!!";

				nmbrOfBullsEye = 14;
				isBullsEyeMovable[3] = 1;
				isBullsEyeMovable[9] = 1;

				nmbrOfBalloons =3;

				nmbrOfCoinBags = 3;
				// Four entries for three bags holding 30, 10 and 50 coins.
				nmbrOfCoinsAtPos = new int[] {0,30,10,50};

            break;
            
            
            case 10:

				desc = "Hit 19 balloons…!!";

                nmbrOfBalloons = 19;
                
                nmbrOfCoinBags = 2;
                nmbrOfCoinsAtPos = new int[] {0,30,10};

                nmbrOfArrowBags = 1;
                nmbrOfArrowsAtPos[1] = 2;

                isGoldenBalloon=true;
                
            break;

            
            case 11:

				desc = "Hit 16 balloon…!!";

                nmbrOfBalloons = 16;

                nmbrOfArrowBags = 1;
                nmbrOfArrowsAtPos[1] = 5;

                isBlackBalloon=true;

            break;

            
            case 12: 

				desc = "Hit 17 boards & 3 balloons…!!";

				nmbrOfBullsEye = 17;
				isBullsEyeMovable[2] = 1;
				isBullsEyeMovable[5] = 1;
				isBullsEyeMovable[13] = 1;

                nmbrOfBalloons = 3;
                
                nmbrOfCoinBags = 2;
                nmbrOfCoinsAtPos = new int[] {0,30,50};

                nmbrOfArrowBags = 1;
                nmbrOfArrowsAtPos[1] = 5;

            break;

            
            case 13:

				desc = "Hit 20 balloon…!!";

                nmbrOfBalloons = 20;
                
                nmbrOfArrowBags = 1;
                nmbrOfArrowsAtPos[1] = 2;

                isBlackBalloon = true;

                isGoldenBalloon = true;

            break;

            
            case 14: 

				desc = "Hit 22 boards & 5 balloons…!!";

				nmbrOfBullsEye = 22;
				isBullsEyeMovable[7] = 1;
				isBullsEyeMovable[11] = 1;
				isBullsEyeMovable[15] = 1;
				isBullsEyeMovable[21] = 1;

                nmbrOfBalloons = 5;
                
                nmbrOfCoinBags = 2;
                nmbrOfCoinsAtPos = new int[] {0,30,10};

                nmbrOfArrowBags = 1;
                nmbrOfArrowsAtPos[1] = 5;

			break;


			case 15: 

				desc = "Hit 25 boards & 3 balloons…!!";

				nmbrOfBullsEye = 25;
				isBullsEyeMovable[1] = 1;
				isBullsEyeMovable[4] = 1;
				isBullsEyeMovable[9] = 1;
				isBullsEyeMovable[14] = 1;
				isBullsEyeMovable[23] = 1;
				isBullsEyeMovable[25] = 1;

				nmbrOfBalloons =3;
				
				nmbrOfCoinBags = 1;
				nmbrOfCoinsAtPos[1] = 50;

				nmbrOfArrowBags = 2;
				// Two arrow bags with 2 and 5 arrows; the array shrinks to 3 slots.
				nmbrOfArrowsAtPos = new int[] {0,2,5};

				isGoldenBalloon=true;

			break;

			case 16:

				desc = "Hit 5 Evil Zyler..!!";

				// Only the evil count is set here; boards and balloons keep whatever they held
				// before.
				nmbrOfEvils=5;

				nmbrOfCoinBags = 2;
				nmbrOfCoinsAtPos = new int[] {0,50,30};

			break;
            
            
            //Bullseye Levels...
			case 17: 

				desc = "Hit 30 boards…!!";

				nmbrOfBullsEye = 30;

				nmbrOfCoinBags = 1;
				nmbrOfCoinsAtPos[1] = 30;

				isGoldenBalloon=true;

			break;

			
			//Balloon Levels...
			case 18: 

				desc = "Hit 33 balloons…!!";

				nmbrOfBalloons = 33;
				
				nmbrOfCoinBags = 2;
				nmbrOfCoinsAtPos = new int[] {0,30,10};

			break;

			
			case 19: 

				desc = "Hit 8 Evil Zyler..!!";

				nmbrOfEvils=8;
				
				nmbrOfCoinBags = 1;
				// A single bag of 50 coins; Length drops to 2.
				nmbrOfCoinsAtPos = new int[] {0,50};

				
			break;


			case 20: 

				desc = "Hit 27 boards & 10 balloons…!!";

				nmbrOfBullsEye = 27;

				nmbrOfBalloons = 10;

				nmbrOfCoinBags = 1;
				nmbrOfCoinsAtPos[1] = 10;
				
				isGoldenBalloon=true;
				
            break;
			
			
			case 21: 

				desc = "Hit 16 boards & 20 balloons…!!";

				nmbrOfBullsEye = 16;
				// Every board from 1 to 16 moves, and index 0 is left unchanged.
				for(int idx=1;idx<=16;idx++) isBullsEyeMovable[idx]=1;

				nmbrOfBalloons = 20;
				
				nmbrOfCoinBags = 1;
				nmbrOfCoinsAtPos[1] = 30;

				isGoldenBalloon=true;
			
			break;
			
			case 22:

				desc = "Hit 12 Evil Zyler..!!";

				nmbrOfEvils=12;

				nmbrOfCoinBags = 2;
				nmbrOfCoinsAtPos = new int[] {0,50,30};

			break;
			
			case 23: 

				desc = "Hit 40 balloons…!!";

				nmbrOfBalloons = 40;
				
				nmbrOfCoinBags = 2;
				nmbrOfCoinsAtPos = new int[] {0,30,10};

			break;
			
			case 24: 

				desc = "Hit 35 boards & 7 balloons…!!";

				nmbrOfBullsEye = 35;
				for(int idx=1;idx<=35;idx++) isBullsEyeMovable[idx]=1;

				nmbrOfBalloons = 7;
				
				nmbrOfCoinBags = 2;
				nmbrOfCoinsAtPos = new int[] {0,10,50};

			break;
			
			case 25:

				desc = "Hit 15 Evil Zyler..!!";

				nmbrOfEvils=15;

				nmbrOfCoinBags = 2;
				nmbrOfCoinsAtPos = new int[] {0,30,10};

			break;
			
			case 26: 

				desc = "Hit 50 balloons…!!";

				nmbrOfBalloons = 50;
				
				nmbrOfCoinBags = 1;
				nmbrOfCoinsAtPos[1] = 30;

				isGoldenBalloon=true;

			break;

			case 27: 

				desc = "Hit 55 boards…!!";

				nmbrOfBullsEye = 55;

				for(int idx=1;idx<=55;idx++) 
					isBullsEyeMovable[idx]=1;
				
				nmbrOfCoinBags = 2;
				nmbrOfCoinsAtPos = new int[] {0,30,50};

			break;

			case 28:

				desc = "Hit 20 Evil Zyler..!!";

				nmbrOfEvils=20;

				nmbrOfCoinBags = 2;
				nmbrOfCoinsAtPos = new int[] {0,30,50};

			break;
			
			case 29: 

				desc = "Hit 30 boards & 30 balloons…!!";

				nmbrOfBullsEye = 30;

				for(int idx=1;idx<=30;idx++) 
					isBullsEyeMovable[idx]=1;

				nmbrOfBalloons = 30;
				
				nmbrOfCoinBags = 2;
				nmbrOfCoinsAtPos = new int[] {0,30,10};

            break;
			
			case 30: 

				desc = "Hit 40 boards & 25 balloons…!!";

				nmbrOfBullsEye = 40;

				// This loop starts at 0, so it sets and logs 41 entries, indexes 0 through 40.
				for(int idx=0;idx<=40;idx++)
				{
					isBullsEyeMovable[idx]=1;
					Debug.Log("IsBullsMove = "+isBullsEyeMovable[idx]);
				}

				nmbrOfBalloons = 25;
				
				nmbrOfCoinBags = 1;
				nmbrOfCoinsAtPos[1] = 50;

				isGoldenBalloon=true;

			break;

            // Unlisted level numbers leave every field as it was.
            default: break;
        }

        // Logs the coin array length: 10 when a case kept the allocated array, or the literal
        // size, e.g. 3 after level 7.
        Debug.Log(nmbrOfCoinsAtPos.Length);

    }

    /// <summary>
    /// Restores every field SetLevelData writes except desc, which keeps the last description. New
    /// arrays are allocated rather than cleared, so any reference to the old arrays still sees the
    /// old values.
    /// </summary>
    public static void ResetLevelData()
    {
        nmbrOfBullsEye = 0;
        isBullsEyeMovable = new int[80];

        nmbrOfBalloons = 0;

        nmbrOfCoinBags = 0;
        nmbrOfCoinsAtPos = new int[10];

        nmbrOfArrowBags = 0;
        nmbrOfArrowsAtPos = new int[10];

        nmbrOfEvils=0;

        isBlackBalloon = false;
        isGoldenBalloon = false;
    }
}
