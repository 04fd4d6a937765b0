/*
 * Draws the in-game HUD: a frame label, step-by-step help text, and either a ten-frame scoreboard
 * texture in classic mode or the arcade score and ball count. In classic games CreateScoreBoard
 * must run first. It builds an empty texture and cuts glyph pixel blocks out of fontTexture using
 * the device tables. SetScoreBoardPixels then repaints every cell from ScoreManagerClassic
 * whenever NextFrame or UpdateScoreBoard runs. Ball events only switch the help string.
 * SetFrameScoreXPosition scrolls a board wider than the screen so the current frame stays in view.
 */
using UnityEngine;
using System.Collections;

public class InGameGUI : MonoBehaviour {

    /// <summary>
    /// Set by the first Awake to run; later instances leave it pointing at the first one.
    /// </summary>
    public static InGameGUI instance;



	public GUIStyle textStyle;

    public Texture2D scoreTile;
    public Texture2D scoreTileEnd;

    public Texture2D fontTexture;

    private Rect frameTextRect;
    private Rect helpTextRect;

    private bool showPaperStrip;
    private bool showNextFrameInfo;
    private bool showHelpDisplay;
    private int helpDisplayText;

    private Rect scoreBoardRect;
    public Texture2D scoreBoardTexture;
    public GameObject sndNewRoundPrefab;
    /// <summary>
    /// Nothing assigns this, so it stays 0 and the board height equals scoreTile.height.
    /// </summary>
    private int SCOREBOARD_TOP_BUFFER;

    /// <summary>
    /// Distances down from the texture's top edge to the frame-number row, the throw row and the
    /// running-total row; Awake replaces them per device.
    /// </summary>
    private int row1Offset = 32;
    private int row2Offset = 64;
    private int row3Offset = 90;

    private int FRAME_LETTERS_COUNT = 10;
    /// <summary>
    /// Each row is {x, y, width, height} of the glyph for frame index i in fontTexture, with y
    /// counted from the top; InitScoreBoard converts it to Unity's bottom-up pixel rows.
    /// </summary>
    private int[,] ipadRoundLetters = new int[,] {
        {0*28,0,28,28},
        {1*28,0,28,28},
        {2*28,0,28,28},
        {3*28,0,28,28},
        {4*28,0,28,28},
        {5*28,0,28,28},
        {0*28,28,28,28},
        {1*28,28,28,28},
        {2*28,28,28,28},
        {3*28,28,28,28}
    };

    /// <summary>
    /// Larger glyphs drawn in place of the normal frame number for the current frame.
    /// </summary>
    private int[,] ipadRoundHighlightLetters = new int[,] {
        {0,78,32,36},
        {32,78,32,36},
        {64,78,32,36},
        {96,78,32,36},
        {128,78,32,36},
        {0,114,32,36},
        {32,114,32,36},
        {64,114,32,36},
        {96,114,32,36},
        {128,114,32,36}
    };
    /// <summary>
    /// Indices 0–9 serve as digits for pin counts and totals, index 10 is the spare mark and index
    /// 11 the strike mark.
    /// </summary>
    private int[,] ipadScoreLetters = new int[,] {
        {0,56,15,22},
        {15,56,15,22},
        {30,56,15,22},
        {45,56,15,22},
        {60,56,15,22},
        {75,56,15,22},
        {90,56,15,22},
        {105,56,15,22},
        {120,56,15,22},
        {135,56,15,22},
        {150,56,15,22},
        {165,56,15,22}
    };

    private int SCORE_LETTERS_COUNT = 12;
    private static int STRIKE_FONT_INDEX = 11;
    private static int SPARE_FONT_INDEX = 10;

    /// <summary>
    /// Same layout as the ipad tables, sized for the smaller font; InitScoreBoard picks one set per
    /// device.
    /// </summary>
    private int[,] iphoneRoundLetters = new int [,]{
        {0*20,0,20,20},
        {1*20,0,20,20},
        {2*20,0,20,20},
        {3*20,0,20,20},
        {4*20,0,20,20},
        {5*20,0,20,20},
        {0*20,20,20,20},
        {1*20,20,20,20},
        {2*20,20,20,20},
        {3*20,20,20,20}
    };

    private int[,] iphoneRoundHighlightLetters = new int [,]{
        {0*23,72,23,26},
        {1*23,72,23,26},
        {2*23,72,23,26},
        {3*23,72,23,26},
        {4*23,72,23,26},
        {0*23,98,23,26},
        {1*23,98,23,26},
        {2*23,98,23,26},
        {3*23,98,23,26},
        {4*23,98,27,26}
    };

    private int[,] iphoneScoreLetters = new int[,] {
        {0,40,11,16},
        {11,40,11,16},
        {22,40,11,16},
        {33,40,11,16},
        {44,40,11,16},
        {55,40,11,16},
        {66,40,11,16},
        {77,40,11,16},
        {88,40,11,16},
        {99,40,11,16},
        {0,56,11,16},
        {11,56,11,16}
    };

    public GUIStyle arcadeTextStyle;
    public GUIStyle arcadeHelpStyle;

	private static int adCounter;

    private Rect scoreNumRect;
    private int[,] roundLetters;
    private int[,] roundHighlightLetters;
    private int[,] scoreLetters;
    /// <summary>
    /// Pixel blocks cut from fontTexture once per board build, so each repaint only copies arrays
    /// instead of reading the source texture again.
    /// </summary>
    private Color[][] scoreFontPixels;
    private Color[][] frameFontPixels;
    private Color[][] frameHighlightPixels;
    private Color[] scoreTilePixels;
    private Color[] scoreTileEndPixels;

	// Use this for initialization
    void Awake () {
        if (!instance) 
        {
            instance = this;
        }

        if (AssetImport.IsIPad)
        {
            row1Offset = 32;
            row2Offset = 64;
            row3Offset = 90;
        }
        else
        {
            row1Offset = 26;
            row2Offset = 47;
            row3Offset = 66;
        }
			
        // Replaces any inspector-assigned textStyle with the shared style from AssetImport.
        textStyle = AssetImport.TheImages.ingameTextStyle;
	}
	
	void Start () {
        // Disabling GUILayout skips its layout pass; this OnGUI uses only fixed Rects.
        useGUILayout = false;
        showPaperStrip = false;
        showNextFrameInfo = false;
        showHelpDisplay = true;
        // The Rects depend on the screen size, so they are computed here; the board then starts
        // positioned on the first frame.
        SetOrientation();

        SetFrameScoreXPosition(0);
    }

    /// <summary>
    /// Recomputes the text and scoreboard Rects from the current screen size, so it must run again
    /// after the screen changes. The board is nine scoreTile widths plus one scoreTileEnd and is
    /// anchored to the screen bottom. If scoreTile is missing, scoreBoardRect keeps its old value.
    /// </summary>
    public void SetOrientation()
    {
        if(AssetImport.IsIPad)
        {
            frameTextRect = new Rect(0, Screen.height/2, Screen.width, Screen.height/2);
            helpTextRect = new Rect(0, Screen.height/2+40, Screen.width, Screen.height/2);
        }
        else
        {
            frameTextRect = new Rect(0, Screen.height / 2 - 20, Screen.width, Screen.height / 2);
            helpTextRect = new Rect(0, Screen.height / 2 + 20, Screen.width, Screen.height / 2);
        }
        if(scoreTile)
        {
            scoreBoardRect = new Rect(0, Screen.height - scoreTile.height - SCOREBOARD_TOP_BUFFER, scoreTile.width * 9 + scoreTileEnd.width, scoreTile.height + SCOREBOARD_TOP_BUFFER);
            if(AssetImport.IsIPad)
            {
                // Centres the board horizontally on ipad; elsewhere SetFrameScoreXPosition decides
                // x.
                scoreBoardRect.x = Screen.width/2 - scoreBoardRect.width/2f;
            }
        }
    }


    /// <summary>
    /// Destroys the generated board texture and drops the cached pixel arrays. The loops index the
    /// arrays, so this must follow InitScoreBoard. Afterwards scoreBoardTexture is null, so
    /// SetScoreBoardPixels returns early and CreateScoreBoard rebuilds everything.
    /// </summary>
    public void CleanImages()
    {
        Destroy(scoreBoardTexture);
        for (int i = 0; i < SCORE_LETTERS_COUNT; i++) {
            scoreFontPixels[i] = null;
        }
        for (int i = 0; i < FRAME_LETTERS_COUNT; i++) {
            frameFontPixels[i] = null;
        }
        for (int i = 0; i < FRAME_LETTERS_COUNT; i++) {
            frameHighlightPixels = null;
        }
        scoreBoardTexture = null;
        scoreFontPixels = null;
        frameFontPixels = null;
        frameHighlightPixels = null;
        scoreTilePixels = null;
        scoreTileEndPixels = null;
    }

    public void PreNewGame()
    {
        // Only classic games draw the scoreboard texture, so arcade skips the build.
        if(GameModeManager.gameMode == GameModeManager.CLASSIC)
        {
            StartCoroutine(CreateScoreBoard());
        }
    }

    public void NewGame()
    {
        showPaperStrip = false;
        showNextFrameInfo = false;
        showHelpDisplay = false;
        NextFrame(false);
    }

    /// <summary>
    /// Does nothing when a board texture already exists. Otherwise SetTheme is broadcast through
    /// RootGameObject's hierarchy before SetOrientation and InitScoreBoard read the tile and font
    /// textures. The first state is drawn before the single yield.
    /// </summary>
    public IEnumerator CreateScoreBoard()
    {
        if (!scoreBoardTexture)
        {
            RootGameObject.instance.gameObject.BroadcastMessage("SetTheme");
            SetOrientation();
            InitScoreBoard();
            SetScoreBoardPixels();
            yield return 0;
        }
    }
	
    void OnGUI()
    {   	
        // The frame label shows from NextFrame until BallPickedUp hides it.
        if (showNextFrameInfo)
        {
            int frameNumber = 0;
            if (GameModeManager.gameMode == GameModeManager.CLASSIC)
            {
                frameNumber = ScoreManagerClassic.instance.GetFrameNumber();
            }
            else if (GameModeManager.gameMode == GameModeManager.ARCADE)
            {
                frameNumber = ScoreManagerArcade.instance.GetFrameNumber();
            }
            GUI.Label(frameTextRect, StringTable.Get(Strings.FRAME) + " " + frameNumber, textStyle);
        }

        if (showHelpDisplay)
        {
            GUI.Label(helpTextRect, StringTable.Get(helpDisplayText), textStyle);
        }

        if(GameModeManager.gameMode == GameModeManager.CLASSIC)
        {
            if (scoreBoardTexture)
            {
                GUI.DrawTexture(scoreBoardRect, scoreBoardTexture);
            }
        }else if(GameModeManager.gameMode == GameModeManager.ARCADE)
        {
            // Both labels share one Rect, so switching the shared style's alignment puts the score
            // at the left and the ball count at the right.
            arcadeTextStyle.alignment = TextAnchor.UpperLeft;
            GUI.Label(new Rect(6, Screen.height - 25, Screen.width - 12, 25), StringTable.Get(Strings.ARCADE_SCORE) + ScoreManagerArcade.instance.GetScore(), arcadeTextStyle);
            arcadeTextStyle.alignment = TextAnchor.UpperRight;
            int ballCount = ScoreManagerArcade.instance.GetBallCount();
            GUI.Label(new Rect(6, Screen.height - 25, Screen.width - 12, 25), StringTable.Get(Strings.ARCADE_BALLS) + ballCount, arcadeTextStyle);
            GUI.Label(new Rect(6, Screen.height - 50, Screen.width - 12, 50), StringTable.Get(Strings.ARCADE_HELP), arcadeHelpStyle);
        }
    }

    public void ResetGame()
    {
        NextFrame(true);
    }

    public void UpdateScoreBoard()
    {
        SetScoreBoardPixels();
    }

    /// <summary>
    /// Repaints the board, then shows "Frame N" with the pick-up prompt. GetFrameNumber is treated
    /// as 1-based, hence the -1 that gives the zero-based index used by the board.
    /// </summary>
    public void NextFrame(bool playSoundFX)
    {
        SetScoreBoardPixels();
        showHelpDisplay = true;
        showNextFrameInfo = true;
        helpDisplayText = Strings.PICK_UP_BALL;
        int frameNum = 0;
        if (GameModeManager.gameMode == GameModeManager.CLASSIC)
        {
            frameNum = ScoreManagerClassic.instance.GetFrameNumber() - 1;
        }
        else if (GameModeManager.gameMode == GameModeManager.ARCADE)
        {
            frameNum = ScoreManagerArcade.instance.GetFrameNumber() - 1;
        }
        SetFrameScoreXPosition(frameNum);



        if (playSoundFX)
        {
            // The new-round sound prefab is spawned at the main camera's position.
            Instantiate(sndNewRoundPrefab, Camera.main.transform.position, Camera.main.transform.rotation);
        }
    }

    /// <summary>
    /// Centres the board when it fits on screen. Otherwise it scrolls so the current frame sits
    /// three tiles from the left edge, clamped so that no gap shows at either side. Example with
    /// tile 60, board 600 and screen 480: frame 5 gives -300 + 180 = -120, which is exactly the
    /// lower limit; frame 0 gives 180 and is clamped to 0.
    /// </summary>
    private void SetFrameScoreXPosition(int frameNum)
    {
        if (scoreBoardRect.width <= Screen.width)
        {
            scoreBoardRect.x = (Screen.width - scoreBoardRect.width)/2;
        }
        else
        {
            scoreBoardRect.x = -scoreTile.width * frameNum + 3 * scoreTile.width;
            if (scoreBoardRect.x > 0)
            {
                scoreBoardRect.x = 0;
            }
            else if (scoreBoardRect.x < -(scoreBoardRect.width - Screen.width))
            {
                scoreBoardRect.x = -(scoreBoardRect.width - Screen.width);
            }
        }
        
    }

    /// <summary>
    /// The help prompt advances with ball events: pick up leads to roll, put down returns to pick
    /// up, rolled leads to spin, and spin over hides it.
    /// </summary>
    public void BallPickedUp()
    {
        helpDisplayText = Strings.ROLL_BALL;
        showNextFrameInfo = false;
    }

    public void BallPutDown()
    {
        helpDisplayText = Strings.PICK_UP_BALL;
    }

    public void BallRolled()
    {
        helpDisplayText = Strings.SPIN_BALL;
    }

    public void BallSpinOver()
    {
        // Help stays hidden until NextFrame shows it again.
        showHelpDisplay = false;
    }

    /// <summary>
    /// Allocates the board texture without mipmaps and caches the tile and glyph pixels. GetPixels
    /// counts y from the bottom, while the tables give y from the top, so y = fontTexture.height -
    /// top - height. For example, on a font 256 pixels tall, glyph {0,56,15,22} is read from y =
    /// 256 - 56 - 22 = 178.
    /// </summary>
    private void InitScoreBoard()
    {
        scoreBoardTexture = new Texture2D(scoreTile.width * 9 + scoreTileEnd.width, scoreTile.height + SCOREBOARD_TOP_BUFFER, TextureFormat.ARGB32, false);
        scoreTilePixels = scoreTile.GetPixels(0, 0, scoreTile.width, scoreTile.height);
        scoreTileEndPixels = scoreTileEnd.GetPixels(0, 0, scoreTileEnd.width, scoreTileEnd.height);

        scoreFontPixels = new Color[SCORE_LETTERS_COUNT][];
        frameFontPixels = new Color[FRAME_LETTERS_COUNT][];
        frameHighlightPixels = new Color[FRAME_LETTERS_COUNT][];
        if(AssetImport.IsIPad)
        {
            roundLetters = ipadRoundLetters;
            roundHighlightLetters = ipadRoundHighlightLetters;
            scoreLetters = ipadScoreLetters;
        }else
        {
            roundLetters = iphoneRoundLetters;
            roundHighlightLetters = iphoneRoundHighlightLetters;
            scoreLetters = iphoneScoreLetters;
        }

        for (int i = 0; i < SCORE_LETTERS_COUNT; i++)
        {
            scoreFontPixels[i] = fontTexture.GetPixels(scoreLetters[i, 0], fontTexture.height - scoreLetters[i, 1] - scoreLetters[i, 3], scoreLetters[i, 2], scoreLetters[i, 3]);
        }

        for (int i = 0; i < FRAME_LETTERS_COUNT; i++)
        {
            frameFontPixels[i] = fontTexture.GetPixels(roundLetters[i, 0], fontTexture.height - roundLetters[i, 1] - roundLetters[i, 3], roundLetters[i, 2], roundLetters[i, 3]);
        }

        for (int i = 0; i < FRAME_LETTERS_COUNT; i++)
        {
            frameHighlightPixels[i] = fontTexture.GetPixels(roundHighlightLetters[i, 0], fontTexture.height - roundHighlightLetters[i, 1] - roundHighlightLetters[i, 3], roundHighlightLetters[i, 2], roundHighlightLetters[i, 3]);
        }



    }

    /// <summary>
    /// Repaints all ten cells from scratch and uploads the result with Apply; it does nothing until
    /// InitScoreBoard has created the texture. Each cell gets a blank tile, throw marks on the
    /// throw row (a third mark only in frame 10), the running total on the bottom row, and the
    /// frame number, highlighted for the current frame.
    /// </summary>
    private void SetScoreBoardPixels()
    {
        if(!scoreBoardTexture)
        {
            return;
        }
        int frameTotal = 0;
        bool isIpad = AssetImport.IsIPad;
        for (int i = 0; i < 10; i++)
        {
            // The end tile is pasted after the plain tile, so for i = 9 it covers the plain tile
            // and frame 10's cell always shows scoreTileEnd.
            scoreBoardTexture.SetPixels(i * scoreTile.width, 0, scoreTile.width, scoreTile.height, scoreTilePixels);
            scoreBoardTexture.SetPixels(9 * scoreTile.width, 0, scoreTileEnd.width, scoreTileEnd.height, scoreTileEndPixels);
            int frameNum = i;
            int scoreFrameIndex = frameNum + 1;
            int score = 0;
            if (GameModeManager.gameMode == GameModeManager.CLASSIC)
            {
                score = ScoreManagerClassic.instance.GetScore(frameNum, 0);
            }
            // Negative values are not drawn, so the cell stays blank there.
            if (score >= 0)
            {
                int xOffset = isIpad ? 30 : 20;
                if (scoreFrameIndex == 10)
                {
                    xOffset = isIpad ? 6 : 3;
                }

                // A first-ball 10 uses the strike glyph, since glyph indices only go up to 11.
                if (score == 10)
                {
                    score = STRIKE_FONT_INDEX;
                }
                DrawScoreLetter(i * scoreTile.width + xOffset, scoreBoardTexture.height - row2Offset, score);
            }
            int secondThrow = 0;
            if (GameModeManager.gameMode == GameModeManager.CLASSIC)
            {
                secondThrow = ScoreManagerClassic.instance.GetScore(frameNum, 1);
            }
            // In frame 10, a second-ball 10 is a strike. Otherwise, a nonzero second ball that
            // brings the frame to 10 is a spare; for example, 7 then 3 draws the spare glyph. A
            // second ball of 0 still draws the 0 digit.
            if (scoreFrameIndex == 10 && secondThrow == 10)
            {
                secondThrow = STRIKE_FONT_INDEX;
            }
            else if (secondThrow > 0 && score != 10 && score + secondThrow == 10)
            {
                secondThrow = SPARE_FONT_INDEX;
                
            }
            if (secondThrow >= 0)
            {
                int xOffset = isIpad ? 54 : 40;
                if (scoreFrameIndex == 10)
                {
                    xOffset = isIpad ? 32: 20;
                }

                DrawScoreLetter(i * scoreTile.width + xOffset, scoreBoardTexture.height - row2Offset, secondThrow);
            }
            if (scoreFrameIndex == 10)
            {
                int thirdThrow = 0;
                if (GameModeManager.gameMode == GameModeManager.CLASSIC)
                {
                    thirdThrow = ScoreManagerClassic.instance.GetScore(frameNum, 2);
                }
                // Frame 10's third ball: 10 is a strike, and completing 10 after a second ball
                // that was not a mark is a spare; for example, 10, 6, 4 shows 4 as a spare. A
                // third ball of 0 is not drawn.
                if (thirdThrow == 10)
                {

                    thirdThrow = STRIKE_FONT_INDEX;
                }
                if(secondThrow != SPARE_FONT_INDEX && secondThrow != STRIKE_FONT_INDEX && secondThrow + thirdThrow == 10)
                {
                    thirdThrow = SPARE_FONT_INDEX;
                }

                if (thirdThrow > 0)
                {
                    int xOffset = isIpad ? 52 : 40;
                    DrawScoreLetter(i * scoreTile.width + xOffset, scoreBoardTexture.height - row2Offset, thirdThrow);
                }
            }

            // frameTotal accumulates GetScoreTotal frame by frame, so each cell shows the
            // cumulative score, and a negative frame total adds nothing and draws no number.
            // Digits are drawn without leading zeros: 147 puts 1, 4 and 7 at their three
            // positions, while 7 puts only a ones digit, at offset 25.
            int frameScores = 0;
            if (GameModeManager.gameMode == GameModeManager.CLASSIC)
            {
                frameScores = ScoreManagerClassic.instance.GetScoreTotal(i);
            }
            if (frameScores >= 0)
            {
                frameTotal += frameScores;
                int hundreds = frameTotal / 100;
                int tens = (frameTotal / 10) % 10;
                int ones = frameTotal % 10;
                int onesXOffset = 25;
                if ( hundreds > 0 )
                {
                    DrawScoreLetter(i * scoreTile.width + (isIpad ? 14 : 10), scoreBoardTexture.height - row3Offset, hundreds);
                }
                if ( tens > 0 || hundreds > 0 )
                {
                    DrawScoreLetter(i * scoreTile.width + (isIpad ? 28 : 20), scoreBoardTexture.height - row3Offset, tens);
                    onesXOffset = isIpad ? 43 : 30;
                }
                DrawScoreLetter(i * scoreTile.width + onesXOffset, scoreBoardTexture.height - row3Offset, ones);
            }
            // The current frame is re-read for every cell. On ipad the matching cell's highlight
            // glyph sits 39 pixels below the top instead of row1Offset.
            int curFrameNum = 0;
            if (GameModeManager.gameMode == GameModeManager.CLASSIC)
            {
                curFrameNum = ScoreManagerClassic.instance.GetFrameNumber() - 1;
            }
            else if (GameModeManager.gameMode == GameModeManager.ARCADE)
            {
                curFrameNum = ScoreManagerArcade.instance.GetFrameNumber() - 1;
            }
            if (frameNum == curFrameNum)
            {
                scoreBoardTexture.SetPixels(i * scoreTile.width + 25, scoreBoardTexture.height - (isIpad ? 39 : row1Offset), roundHighlightLetters[frameNum, 2], roundHighlightLetters[frameNum, 3], frameHighlightPixels[frameNum]);
            }
            else
            {
                scoreBoardTexture.SetPixels(i * scoreTile.width + 25, scoreBoardTexture.height - row1Offset, roundLetters[frameNum, 2], roundLetters[frameNum, 3], frameFontPixels[frameNum]);
            }
        }
        scoreBoardTexture.Apply();
    }

    /// <summary>
    /// x and y give the bottom-left corner of the glyph block in texture pixels, and letterIndex
    /// must be 0–11.
    /// </summary>
    private void DrawScoreLetter(int x, int y, int letterIndex)
    {
        scoreBoardTexture.SetPixels(x, y, scoreLetters[letterIndex, 2], scoreLetters[letterIndex, 3], scoreFontPixels[letterIndex]);
    }
}
