/*
 * Keeps a table of named color themes, each mapping UI tag names to colors along with lock,
 * progress and unlock messages, and repaints the UI by walking a GameObject hierarchy and coloring
 * every Text or Image whose tag has an entry. Start reads the saved theme name from PlayerPrefs,
 * which defaults to Classic, and passes it to setTheme. setTheme saves the name, makes that
 * theme's colors currentTheme and paints the whole canvas at once. applyTheme can paint any
 * subtree with any theme, optionally faded with DOTween, without touching the saved choice, so a
 * preview and the saved theme can differ until setTheme runs. applyingTheme decides which tags are
 * recolored and supplies their colors, so applyTheme or setTheme must have run before loadTheme is
 * called. The other methods read the table: unlock flags, lock and progress text with
 * counts filled in, lookup by achievement id, and a theme's position in themeNameList.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// A MonoBehaviour, so Unity calls Awake and Start on it; other scripts reach it through the static
/// instance field rather than by finding it in the scene.
/// </summary>
public class ThemeManagerScript : MonoBehaviour
{
    /// <summary>
    /// Root of the hierarchy that setTheme repaints; it must be assigned in the Inspector, or the
    /// first loadTheme call fails when it reads the tag of a null object.
    /// </summary>
    public GameObject canvas;
    
    // Global variable for current theme
    public Dictionary<string, Color> currentTheme;
    
    // Names of all the theme (Some functions rely on index of themeList to get the color)
    public List<string> themeNameList = new List<string>{"Classic","Thales of Maroon","Riemann's Pumpkin Salad","Archimedes's Navy","Leibnitz's Sea Plants","Gauss's Dark Side","Lambert's Turquoise Coat","Euler's Old Movie","Aryabhata's Red Scarf","Pythagorean Rose","Hilbert's Choco Coffee","Newton's Green Apple","Poincare's Pale Island","Noether's Caramel Candy","Ramanujan's Peach Tree","Euclid's Leaf","Fibonacci's Blue Series"};
    
    /// <summary>
    /// Trivia line for each theme, kept in the same order as themeNameList so one index picks both;
    /// index 0 is empty because Classic has no note. For example, index 7 holds the Euler note that
    /// goes with "Euler's Old Movie".
    /// </summary>
    public List<string> themeNameInfo = new List<string>
    {
            "",
            "Thales fell into a well and noticed that he became interested in the stars. He was so eager to know what was going on in heaven that he could not see what was before his feet.",
            "Riemann's teacher was Carl Friedrich Gauss who encouraged him to talk to his parents and switch to a degree in Mathematics rather than theology.",
            "Archimedes ran naked through the streets of Syracuse shouting ‘Eureka’ meaning ‘I’ve found it’ after realizing how to prove whether the king’s gold crown had silver in it.",
            "Leibniz was fond of documenting all his mathematical pursuits and is known to have backdated and tweaked his journals too.",
            "\"Ask her to wait a moment, I am almost done\", he told this while working when he was informed that his wife is dying.",
            "Lambert acquired all his scientific training and substantial scholarship by self-instruction at night, where the tailoring in his father's shops was finished, or during any spare time left after his work as a clerk or private teacher.",
            "Euler lost sight in his right eye fairly early in his career, but the blindness didn’t stop him. He completed a comprehensive analysis on the theory of the Moon’s motion. All the complicated analyses was done entirely in his head.",
            "Calendric calculations devised by Aryabhata are used for fixing the ‘Panchangam’ (the Hindu Calendar).",
            "Anyone who signs up for his cult had to close his mouth and keep it shut for five years straight.",
            "These six words \"Wir müssen wissen, wir werden wissen\" are the most famous words David Hilbert ever said. They are the epitaph on his gravestone",
            "Isaac Newton’s inquisitiveness may have led to great discoveries but it also made him do strange things. “To see what would happen” he once stared at the sun with one eye until he couldn't bear it.",
            "Poincare's eyesight was poor, yet he never took notes in class. It is said that after reading a book he could recall the page on which any statement occurred.",
            "Noether would never use lesson plans for her classes, but instead treated them as a time for spontaneous discussion to work out difficult mathematical problems. These discussions were so groundbreaking that the class notes from some of her students formed the basis for textbooks.",
            "After a funny incident, the number '1729' is called the Hardy-Ramanujam number in his honor, and such numbers are called Taxicab numbers.",
            "Euclid's book on 'The elements' is described as the most read book apart from the Bible.",
            "Fibonacci was the name given to Leonardo Pisano and the name came from a misreading of 'Filius Bonacii' (son of Bonaccio) on a manuscript."
    };
    
    /// <summary>
    /// Display names in the same order as themeNameList and themeNameInfo, again with an empty
    /// first slot for Classic, so getThemeIndexByName("Euler's Old Movie") gives 7 and this list
    /// gives "Leonhard Euler".
    /// </summary>
    public List<string> mathematiciansNames = new List<string> { "", "Thales", "Bernhard Riemann", "Archimedes", "Gottfried Wilhelm Leibniz", "Carl Gauss", "Johann Heinrich Lambert", "Leonhard Euler", "Aryabhatta", "Pythagoras", "David Hilbert", "Isaac Newton", "Henri Poincare", "Emmy Noether", "Srinivasa Ramanujam", "Euclid", "Fibonacci" };

    // used when assigning theme
    Dictionary<string, Color> applyingTheme;
    
    // Theme data storage
    public Dictionary<string, Dictionary<string, object>> ThemeData = new Dictionary<string, Dictionary<string, object>>{
		{
			"Classic",
			new Dictionary<string, object>{
				{
					"isActive", true
				},{
					"Lock Text", "Defalt"
                },
                {
					"AchievementId", ""
				},
				{
                    "Unlock Text","Default Theme"
				},
				{
					"ThemeColors", new Dictionary<string, Color>{
						{
							/* Gameobject tag */	/* Color */
							"Background", new Color(1f, 1f,1f)
						},
						{
							"ButtonOprator", new Color(232/255f, 86/255f, 124/255f)
						},
						{
							"ButtonNumber", new Color(25/255f, 195/255f, 226/255f)
						},
						{
							"ExpactedAnswer", new Color(134/255f, 123/255f, 175/255f)
						},
						{
							"Text", new Color(255/255f, 255/255f, 255/255f)
						},
                        {
							"TodayText", new Color(165/255f, 176/255f, 198/255f)
						},
                        {
							"MoreButton", new Color(165/255f, 176/255f, 198/255f)
						},
                        {
							"NumbersDisable", new Color(232/255f, 238/255f, 240/255f)
						},
                        {
							"HintButton", new Color(249/255f, 233/255f, 131/255f)
						},
                        {
							"HintText", new Color(0/255f, 0/255f, 0/255f)
                        },
                        {
							"Dot", new Color(232/255f, 86/255f, 124/255f)
                        },
                        {
							"HintTextBg", new Color(237/255f, 239/255f, 244/255f)
                        }
					}
				},
			}
		},
        {
            "Thales of Maroon",
            new Dictionary<string, object>{
                {
                    "isActive", false
                },
                {
                    "Lock Text", "Solve 25 puzzles"
                },
                {
                    "Progression Text", "Just 0000 more puzzles to solve!"
                },
                {
                    "AchievementId", "CRACK_25"
                },
                {
                    "Count",25
                },
                {
                    "D_Count",2
                },
                {
                    "Unlock Text","Wow! You Solved 25 questions."
                },
                {
                    "ThemeColors", new Dictionary<string, Color>{
						{
							/* Gameobject tag */	/* Color */
							"Background", new Color(43/255f, 27/255f, 36/255f)
						},
						{
							"ButtonOprator", new Color(134/255f, 66/255f, 90/255f)
						},
						{
							"ButtonNumber", new Color(164/255f, 128/255f, 104/255f)
						},
						{
							"ExpactedAnswer", new Color(149/255f, 119/255f, 99/255f)
						},
						{
							"Text", new Color(220/255f, 213/255f, 191/255f)
						},
                        {
							"TodayText", new Color(86/255f, 68/255f, 78/255f)
						},
                        {
							"MoreButton", new Color(86/255f, 68/255f, 78/255f)
						},
                        {
							"NumbersDisable", new Color(49/255f, 33/255f, 42/255f)
						},
                        {
							"HintButton", new Color(187/255f, 151/255f, 89/255f)
						},
                        {
							"HintText", new Color(48/255f, 43/255f, 44/255f)
                        },
                        {
							"Dot", new Color(164/255f, 128/255f, 104/255f)
                        },
                        {
							"Badge", new Color(187/255f, 151/255f, 89/255f)
                        },
                        {
							"HintTextBg", new Color(98/255f, 78/255f, 89/255f)
                        }
                    }
                }
            }
        },
        {
            "Riemann's Pumpkin Salad",
            new Dictionary<string, object>{
                {
                    "isActive", false
                },
                {
                    "Lock Text", "Solve 75 puzzles"
                },
                {
                    "Progression Text", "Just 0000 more puzzles to solve!"
                },
                {
                    "AchievementId", "CRACK_75"
                },
                {
                    "Count",75
                },
                {
                    "D_Count",4
                },
                {
                    "Unlock Text", "Congratulations! You solved 75 questions!"
                },
                {
                    "ThemeColors", new Dictionary<string, Color>{
						{
							/* Gameobject tag */	/* Color */
							"Background", new Color(255/255f, 248/255f, 237/255f)
						},
						{
							"ButtonOprator", new Color(228/255f, 160/255f, 122/255f)
						},
						{
							"ButtonNumber", new Color(127/255f, 100/255f, 109/255f)
						},
						{
							"ExpactedAnswer", new Color(95/255f, 125/255f, 156/255f)
						},
						{
							"Text", new Color(244/255f, 240/255f, 239/255f)
						},
                        {
							"MoreButton", new Color(194/255f, 187/255f, 183/255f)
						},
                        {
							"TodayText", new Color(194/255f, 187/255f, 183/255f)
						},
                        {
							"NumbersDisable", new Color(241/255f, 234/255f, 223/255f)
						},
                        {
							"HintButton", new Color(249/255f, 202/255f, 135/255f)
						},
                        {
							"HintText", new Color(107/255f, 100/255f, 97/255f)
                        },
                        {
							"Dot", new Color(127/255f, 100/255f, 109/255f)
                        },
                        {
							"Badge", new Color(228/255f, 160/255f, 122/255f)
                        },
                        {
							"HintTextBg", new Color(242/255f, 232/255f, 216/255f)
                        }
                    }
                }
            }
        },
        {
            "Archimedes's Navy",
            new Dictionary<string, object>{
                {
                    "isActive", false
                },
                {
                    "Lock Text", "Solve 200 puzzles"
                },
                {
                    "Progression Text", "Just 0000 more puzzles to solve!"
                },
                {
                    "AchievementId", "CRACK_200"
                },
                {
                    "Count",200
                },
                {
                    "D_Count",6
                },
                {
                    "Unlock Text", "Whoa! Way to go in solving 200 questions!"
                },
                {
                    "ThemeColors", new Dictionary<string, Color>{
						{
							/* Gameobject tag */	/* Color */
							"Background", new Color(17/255f, 52/255f, 75/255f)
						},
						{
							"ButtonOprator", new Color(134/255f, 84/255f, 118/255f)
						},
						{
							"ButtonNumber", new Color(218/255f, 108/255f, 149/255f)
						},
						{
							"ExpactedAnswer", new Color(100/255f, 146/255f, 86/255f)
						},
						{
							"Text", new Color(224/255f, 211/255f, 221/255f)
						},
                        {
							"TodayText", new Color(75/255f, 99/255f, 115/255f)
						},
                        {
							"MoreButton", new Color(75/255f, 99/255f, 115/255f)
						},
                        {
							"NumbersDisable", new Color(23/255f, 59/255f, 82/255f)
						},
                        {
							"HintButton", new Color(214/255f, 198/255f, 111/255f)
						},
                        {
							"HintText", new Color(17/255f, 52/255f, 75/255f)
                        },
                        {
							"Dot", new Color(218/255f, 108/255f, 149/255f)
                        },
                        {
							"Badge", new Color(214/255f, 198/255f, 111/255f)
                        },
                        {
							"HintTextBg", new Color(94/255f, 117/255f, 132/255f)
                        }
                    }
                }
            }
        },
        {
            "Leibnitz's Sea Plants",
            new Dictionary<string, object>{
                {
                    "isActive", false
                },
                {
                    "Lock Text", "Solve 500 puzzles"
                },
                {
                    "Progression Text", "Just 0000 more puzzles to solve!"
                },
                {
                    "AchievementId", "CRACK_500"
                },
                {
                    "Count",500
                },
                {
                    "D_Count",8
                },
                {
                    "Unlock Text", "You're on a roll for solving 500 questions!"
                },
                {
                    "ThemeColors", new Dictionary<string, Color>{
						{
							/* Gameobject tag */	/* Color */
							"Background", new Color(244/255f, 241/255f, 222/255f)
						},
						{
							"ButtonOprator", new Color(129/255f, 178/255f, 154/255f)
						},
						{
							"ButtonNumber", new Color(64/255f, 121/255f, 140/255f)
						},
						{
							"ExpactedAnswer", new Color(93/255f, 98/255f, 138/255f)
						},
						{
							"Text", new Color(244/255f, 241/255f, 222/255f)
						},
                        {
							"TodayText", new Color(194/255f, 192/255f, 177/255f)
						},
                        {
							"MoreButton", new Color(194/255f, 192/255f, 177/255f)
						},
                        {
							"NumbersDisable", new Color(229/255f, 226/255f, 207/255f)
						},
                        {
							"HintButton", new Color(254/255f, 193/255f, 115/255f)
						},
                        {
							"HintText", new Color(82/255f, 81/255f, 76/255f)
                        },
                        {
							"Dot", new Color(64/255f, 121/255f, 140/255f)
                        },
                        {
							"Badge", new Color(234/255f, 183/255f, 128/255f)
                        },
                        {
							"HintTextBg", new Color(254/255f, 252/255f, 236/255f)
                        }
                    }
                }
            }
        },
        {
            "Gauss's Dark Side",
            new Dictionary<string, object>{
                {
                    "isActive", false
                },
                {
                    "Lock Text", "Solve 1000 puzzles"
                },
                {
                    "Progression Text", "Just 0000 more puzzles to solve!"
                },
                {
                    "AchievementId", "CRACK_1000"
                },
                {
                    "Count",1000
                },
                {
                    "D_Count",10
                },
                {
                    "Unlock Text", "Spooky! You solved 1000!"
                },
                {
                    "ThemeColors", new Dictionary<string, Color>{
						{
							/* Gameobject tag */	/* Color */
							"Background", new Color(0/255f, 0/255f, 0/255f)
						},
						{
							"ButtonOprator", new Color(51/255f, 51/255f, 51/255f)
						},
						{
							"ButtonNumber", new Color(85/255f, 85/255f, 85/255f)
						},
						{
							"ExpactedAnswer", new Color(85/255f, 85/255f, 85/255f)
						},
						{
							"Text", new Color(170/255f, 170/255f, 170/255f)
						},
                        {
							"TodayText", new Color(68/255f, 68/255f, 68/255f)
						},
                        {
							"MoreButton", new Color(68/255f, 68/255f, 68/255f)
						},
                        {
							"NumbersDisable", new Color(20/255f, 20/255f, 20/255f)
						},
                        {
							"HintButton", new Color(136/255f, 136/255f, 136/255f)
						},
                        {
							"HintText", new Color(17/255f, 17/255f, 17/255f)
                        },
                        {
							"Dot", new Color(170/255f, 170/255f, 170/255f)
                        },
                        {
							"Badge", new Color(136/255f, 136/255f, 136/255f)
                        },
                        {
							"HintTextBg", new Color(91/255f, 91/255f, 91/255f)
                        }
                    }
                }
            }
        },
        {
            "Lambert's Turquoise Coat",
            new Dictionary<string, object>{
                {
                    "isActive", false
                },
                {
                    "Lock Text", "Solve 50 in one day"
                },
                {
                    "Progression Text", "0000 more to solve for today!"
                },
                {
                    "AchievementId", "TODAY_50"
                },
                {
                    "Count",50
                },
                {
                    "D_Count",3
                },
                {
                    "Unlock Text", "You just solved 50 in one day!"
                },
                {
                    "ThemeColors", new Dictionary<string, Color>{
						{
							/* Gameobject tag */	/* Color */
							"Background", new Color(45/255f, 51/255f, 66/255f)
						},
						{
							"ButtonOprator", new Color(71/255f, 182/255f, 181/255f)
						},
						{
							"ButtonNumber", new Color(69/255f, 114/255f, 152/255f)
						},
						{
							"ExpactedAnswer", new Color(186/255f, 95/255f, 95/255f)
						},
						{
							"Text", new Color(242/255f, 241/255f, 232/255f)
						},
                        {
							"TodayText", new Color(82/255f, 88/255f, 104/255f)
						},
                        {
							"MoreButton", new Color(82/255f, 88/255f, 104/255f)
						},
                        {
							"NumbersDisable", new Color(53/255f, 60/255f, 78/255f)
						},
                        {
							"HintButton", new Color(241/255f, 192/255f, 115/255f)
						},
                        {
							"HintText", new Color(59/255f, 55/255f, 55/255f)
                        },
                        {
							"Dot", new Color(71/255f, 182/255f, 181/255f)
                        },
                        {
							"Badge", new Color(241/255f, 192/255f, 115/255f)
                        },
                        {
							"HintTextBg", new Color(112/255f, 118/255f, 132/255f)
                        }
                    }
                }
            }
        },
        {
            "Euler's Old Movie",
            new Dictionary<string, object>{
                {
                    "isActive", false
                },
                {
                    "Lock Text", "Solve 100 in one day"
                },
                {
                    "Progression Text", "0000 more to solve for today!"
                },
                {
                    "AchievementId", "TODAY_100"
                },
                {
                    "Count",100
                },
                {
                    "D_Count",5
                },
                {
                    "Unlock Text", "Whoa! You just solved 100 in one day!"
                },
                {
                    "ThemeColors", new Dictionary<string, Color>{
						{
							/* Gameobject tag */	/* Color */
							"Background", new Color(238/255f, 238/255f, 238/255f)
						},
						{
							"ButtonOprator", new Color(100/255f, 103/255f, 105/255f)
						},
						{
							"ButtonNumber", new Color(37/255f, 38/255f, 39/255f)
						},
						{
							"ExpactedAnswer", new Color(0/255f, 0/255f, 0/255f)
						},
						{
							"Text", new Color(248/255f, 243/255f, 236/255f)
						},
                        {
							"TodayText", new Color(170/255f, 170/255f, 170/255f)
						},
                        {
							"MoreButton", new Color(170/255f, 170/255f, 170/255f)
						},
                        {
							"NumbersDisable", new Color(220/255f, 223/255f, 224/255f)
						},
                        {
							"HintButton", new Color(204/255f, 204/255f, 204/255f)
						},
                        {
							"HintText", new Color(0/255f, 0/255f, 0/255f)
                        },
                        {
							"Dot", new Color(37/255f, 38/255f, 39/255f)
                        },
                        {
							"Badge", new Color(100/255f, 103/255f, 105/255f)
                        },
                        {
							"HintTextBg", new Color(221/255f, 221/255f, 221/255f)
                        }
                    }
                }
            }
        },
        {
            "Aryabhata's Red Scarf",
            new Dictionary<string, object>{
                {
                    "isActive", false
                },
                {
                    "Lock Text", "Be active for 3 days"
                },
                {
                    "Progression Text", "Good job! Stay active for 0000 more day"
                },
                {
                    "AchievementId", "ACTIVE_3"
                },
                {
                    "Count",3
                },
                {
                    "D_Count",2
                },
                {
                    "Unlock Text", "Whoa! You just actively played for 3 days!"
                },
                {
                    "ThemeColors", new Dictionary<string, Color>{
						{
							/* Gameobject tag */	/* Color */
							"Background", new Color(30/255f, 26/255f, 35/255f)
						},
						{
							"ButtonOprator", new Color(193/255f, 71/255f, 79/255f)
						},
						{
							"ButtonNumber", new Color(44/255f, 113/255f, 122/255f)
						},
						{
							"ExpactedAnswer", new Color(112/255f, 110/255f, 122/255f)
						},
						{
							"Text", new Color(212/255f, 201/255f, 192/255f)
						},
                        {
							"TodayText", new Color(64/255f, 59/255f, 70/255f)
						},
                        {
							"MoreButton", new Color(64/255f, 59/255f, 70/255f)
						},
                        {
							"NumbersDisable", new Color(39/255f, 35/255f, 45/255f)
						},
                        {
							"HintButton", new Color(166/255f, 132/255f, 74/255f)
						},
                        {
							"HintText", new Color(30/255f, 26/255f, 35/255f)
                        },
                        {
							"Dot", new Color(44/255f, 113/255f, 122/255f)
                        },
                        {
							"Badge", new Color(166/255f, 132/255f, 74/255f)
                        },
                        {
							"HintTextBg", new Color(78/255f, 75/255f, 82/255f)
                        }
                    }
                }
            }
        },
        {
            "Pythagorean Rose",
            new Dictionary<string, object>{
                {
                    "isActive", false
                },
                {
                    "Lock Text", "Be active for 7 days"
                },
                {
                    "AchievementId", "ACTIVE_7"
                },
                {
                    "Progression Text", "Good job! Stay active for 0000 more day"
                },
                {
                    "Count",7
                },
                {
                    "D_Count",3
                },
                {
                    "Unlock Text", "Well done on staying active for 7 days!"
                },
                {
                    "ThemeColors", new Dictionary<string, Color>{
						{
							/* Gameobject tag */	/* Color */
							"Background", new Color(235/255f, 233/255f, 212/255f)
						},
						{
							"ButtonOprator", new Color(196/255f, 109/255f, 126/255f)
						},
						{
							"ButtonNumber", new Color(130/255f, 62/255f, 87/255f)
						},
						{
							"ExpactedAnswer", new Color(110/255f, 95/255f, 134/255f)
						},
						{
							"Text", new Color(242/255f, 241/255f, 232/255f)
						},
                        {
							"TodayText", new Color(175/255f, 174/255f, 161/255f)
						},
                        {
							"MoreButton", new Color(175/255f, 174/255f, 161/255f)
						},
                        {
							"NumbersDisable", new Color(219/255f, 217/255f, 196/255f)
						},
                        {
							"HintButton", new Color(241/255f, 213/255f, 115/255f)
						},
                        {
							"HintText", new Color(59/255f, 55/255f, 55/255f)
                        },
                        {
							"Dot", new Color(130/255f, 62/255f, 87/255f)
                        },
                        {
							"Badge", new Color(204/255f, 169/255f, 146/255f)
                        },
                        {
							"HintTextBg", new Color(247/255f, 245/255f, 230/255f)
                        }
                    }
                }
            }
        },
        {
            "Hilbert's Choco Coffee",
            new Dictionary<string, object>{
                {
                    "isActive", false
                },
                {
                    "Lock Text", "Mystified? Keep solving more puzzles."
                },
                {
                    "AchievementId", "LUCKY"
                },
                {
                    "Count",1
                },
                {
                    "D_Count",1
                },
                {
                    "Unlock Text", "Lucky you! You just got the easy bonus question."
                },
                {
                    "ThemeColors", new Dictionary<string, Color>{
						{
							/* Gameobject tag */	/* Color */
							"Background", new Color(182/255f, 164/255f, 142/255f)
						},
						{
							"ButtonOprator", new Color(141/255f, 82/255f, 68/255f)
						},
						{
							"ButtonNumber", new Color(97/255f, 68/255f, 70/255f)
						},
						{
							"ExpactedAnswer", new Color(75/255f, 68/255f, 97/255f)
						},
						{
							"Text", new Color(201/255f, 185/255f, 166/255f)
						},
                        {
							"TodayText", new Color(118/255f, 108/255f, 95/255f)
						},
                        {
							"MoreButton", new Color(118/255f, 108/255f, 95/255f)
						},
                        {
							"NumbersDisable", new Color(172/255f, 155/255f, 134/255f)
						},
                        {
							"HintButton", new Color(219/255f, 202/255f, 180/255f)
						},
                        {
							"HintText", new Color(59/255f, 55/255f, 55/255f)
                        },
                        {
							"Dot", new Color(141/255f, 82/255f, 68/255f)
                        },
                        {
							"Badge", new Color(141/255f, 82/255f, 68/255f)
                        },
                        {
							"HintTextBg", new Color(201/255f, 184/255f, 163/255f)
                        }
                    }
                }
            }
        },
        {
            "Newton's Green Apple",
            new Dictionary<string, object>{
                {
                    "isActive", false
                },
                {
                    "Lock Text", "The apple hasn't fallen yet. Keep playing till it does."
                },
                {
                    "AchievementId", "STREAK_50"
                },
                {
                    "Count",50
                },
                {
                    "D_Count",10
                },
                {
                    "Unlock Text", "Wow. You just solved 50 questions without using hints."
                },
                {
                    "ThemeColors", new Dictionary<string, Color>{
						{
							/* Gameobject tag */	/* Color */
							"Background", new Color(42/255f, 35/255f, 44/255f)
						},
						{
							"ButtonOprator", new Color(110/255f, 83/255f, 110/255f)
						},
						{
							"ButtonNumber", new Color(123/255f, 147/255f, 85/255f)
						},
						{
							"ExpactedAnswer", new Color(111/255f, 127/255f, 86/255f)
						},
						{
							"Text", new Color(211/255f, 210/255f, 190/255f)
						},
                        {
							"TodayText", new Color(91/255f, 82/255f, 93/255f)
						},
                        {
							"MoreButton", new Color(91/255f, 82/255f, 93/255f)
						},
                        {
							"NumbersDisable", new Color(51/255f, 43/255f, 53/255f)
						},
                        {
							"HintButton", new Color(185/255f, 162/255f, 92/255f)
						},
                        {
							"HintText", new Color(42/255f, 35/255f, 44/255f)
                        },
                        {
							"Dot", new Color(123/255f, 147/255f, 85/255f)
                        },
                        {
							"Badge", new Color(185/255f, 162/255f, 92/255f)
                        },
                        {
							"HintTextBg", new Color(91/255f, 83/255f, 94/255f)
                        }
                    }
                }
            }
        },
        {
            "Poincare's Pale Island",
            new Dictionary<string, object>{
                {
                    "isActive", false
                },
                {
                    "Lock Text", "Play 25 games in timed mode!"
                },
                {
                    "Progression Text", "You can do it! Play 0000 more games in timed mode!"
                },
                {
                    "AchievementId", "GAMES_25"
                },
                {
                    "Count",25
                },
                {
                    "D_Count",5
                },
                {
                    "Unlock Text", "You just played 25 games in timed mode!"
                },
                {
                    "ThemeColors", new Dictionary<string, Color>{
						{
							/* Gameobject tag */	/* Color */
							"Background", new Color(21/255f, 26/255f, 29/255f)
						},
						{
							"ButtonOprator", new Color(102/255f, 38/255f, 49/255f)
						},
						{
							"ButtonNumber", new Color(48/255f, 72/255f, 87/255f)
						},
						{
							"ExpactedAnswer", new Color(53/255f, 78/255f, 94/255f)
						},
						{
							"Text", new Color(124/255f, 130/255f, 136/255f)
						},
                        {
							"TodayText", new Color(65/255f, 71/255f, 75/255f)
						},
                        {
							"MoreButton", new Color(65/255f, 71/255f, 75/255f)
						},
                        {
							"NumbersDisable", new Color(27/255f, 33/255f, 36/255f)
						},
                        {
							"HintButton", new Color(129/255f, 111/255f, 49/255f)
						},
                        {
							"HintText", new Color(21/255f, 26/255f, 29/255f)
                        },
                        {
							"Dot", new Color(124/255f, 130/255f, 136/255f)
						},
						{
							"Badge", new Color(129/255f, 111/255f, 49/255f)
						},
						{
							"HintTextBg", new Color(64/255f, 66/255f, 68/255f)
						}
					}
				}
			}
		},
		{
			"Noether's Caramel Candy",
            new Dictionary<string, object>{
                {
                    "isActive", false
                },
                {
                    "Lock Text", "Score 15 in timed mode!"
                },
                {
                    "AchievementId", "SCORE_15"
                },
                {
                    "Count",15
                },
                {
                    "D_Count",5
                },
                {
                    "Unlock Text", "You just scored 15 in timed mode!"
                },
                {
                    "ThemeColors", new Dictionary<string, Color>{
						{
							/* Gameobject tag */	/* Color */
							"Background", new Color(236/255f, 228/255f, 183/255f)
						},
						{
							"ButtonOprator", new Color(227/255f, 165/255f, 96/255f)
						},
						{
							"ButtonNumber", new Color(116/255f, 167/255f, 94/255f)
						},
						{
							"ExpactedAnswer", new Color(93/255f, 114/255f, 131/255f)
						},
						{
							"Text", new Color(236/255f, 228/255f, 183/255f)
                        },
                        {
							"TodayText", new Color(164/255f, 159/255f, 133/255f)
                        },
                        {
							"MoreButton", new Color(164/255f, 159/255f, 133/255f)
                        },
                        {
							"NumbersDisable", new Color(223/255f, 215/255f, 170/255f)
                        },
                        {
							"HintButton", new Color(253/255f, 246/255f, 207/255f)
                        },
                        {
							"HintText", new Color(80/255f, 78/255f, 70/255f)
                        },
                        {
							"Dot", new Color(227/255f, 165/255f, 96/255f)
                        },
                        {
							"Badge", new Color(227/255f, 165/255f, 96/255f)
                        },
                        {
							"HintTextBg", new Color(221/255f, 214/255f, 172/255f)
                        }
                    }
                }
            }
        },
        {
            "Ramanujan's Peach Tree",
            new Dictionary<string, object>{
                {
                    "isActive", false
                },
                {
                    "Lock Text", "Score 30 in timed mode!"
                },
                {
                    "AchievementId", "SCORE_30"
                },
                {
                    "Count",30
                },
                {
                    "D_Count",7
                },
                {
                    "Unlock Text", "You just scored 30 points in timed mode!"
                },
                {
                    "ThemeColors", new Dictionary<string, Color>{
						{
							/* Gameobject tag */	/* Color */
							"Background", new Color(61/255f, 64/255f, 91/255f)
						},
						{
							"ButtonOprator", new Color(224/255f, 122/255f, 95/255f)
						},
						{
							"ButtonNumber", new Color(129/255f, 178/255f, 154/255f)
						},
						{
							"ExpactedAnswer", new Color(146/255f, 148/255f, 168/255f)
						},
						{
							"Text", new Color(252/255f, 252/255f, 252/255f)
                        },
                        {
							"TodayText", new Color(97/255f, 100/255f, 120/255f)
                        },
                        {
							"MoreButton", new Color(97/255f, 100/255f, 120/255f)
                        },
                        {
							"NumbersDisable", new Color(69/255f, 72/255f, 100/255f)
                        },
                        {
							"HintButton", new Color(240/255f, 199/255f, 119/255f)
                        },
                        {
							"HintText", new Color(42/255f, 35/255f, 44/255f)
                        },
                        {
							"Dot", new Color(129/255f, 178/255f, 154/255f)
                        },
                        {
							"Badge", new Color(240/255f, 199/255f, 119/255f)
                        },
                        {
							"HintTextBg", new Color(110/255f, 113/255f, 135/255f)
                        }
                    }
                }
            }
        },
        {
            "Euclid's Leaf",
            new Dictionary<string, object>{
                {
                    "isActive", false
                },
                {
                    "Lock Text", "Score 60 in timed mode!"
                },
                {
                    "AchievementId", "SCORE_60"
                },
                {
                    "Count",60
                },
                {
                    "D_Count",9
                },
                {
                    "Unlock Text", "You just scored 60 in timed mode!"
                },
                {
                    "ThemeColors", new Dictionary<string, Color>{
						{
							/* Gameobject tag */	/* Color */
							"Background", new Color(240/255f, 234/255f, 212/255f)
						},
						{
							"ButtonOprator", new Color(199/255f, 83/255f, 90/255f)
						},
						{
							"ButtonNumber", new Color(143/255f, 166/255f, 140/255f)
						},
						{
							"ExpactedAnswer", new Color(95/255f, 92/255f, 125/255f)
						},
						{
							"Text", new Color(246/255f, 244/255f, 233/255f)
						},
						{
							"TodayText", new Color(175/255f, 171/255f, 158/255f)
						},
						{
							"MoreButton", new Color(175/255f, 171/255f, 158/255f)
						},
						{
							"NumbersDisable", new Color(222/255f, 217/255f, 197/255f)
						},
						{
							"HintButton", new Color(242/255f, 211/255f, 127/255f)
						},
						{
							"HintText", new Color(82/255f, 81/255f, 76/255f)
						},
						{
							"Dot", new Color(199/255f, 83/255f, 90/255f)
						},
						{
							"Badge", new Color(143/255f, 166/255f, 140/255f)
						},
						{
							"HintTextBg", new Color(250/255f, 245/255f, 226/255f)
						}
					}
				}
			}
		},
		{
			"Fibonacci's Blue Series",
            new Dictionary<string, object>{
                {
                    "isActive", false
                },
                {
                    "Lock Text", "Curious to know? Break your head and keep playing!"
                },
                {
                    "AchievementId", "SCORE_100"
                },
                {
                    "Count",100
                },
                {
                    "D_Count",10
                },
                {
                    "Unlock Text", "You're a rock star for beating the timed mode!"
                },
                {
                    "ThemeColors", new Dictionary<string, Color>{
						{
							/* Gameobject tag */	/* Color */
							"Background", new Color(31/255f, 32/255f, 65/255f)
						},
						{
							"ButtonOprator", new Color(75/255f, 63/255f, 114/255f)
						},
						{
							"ButtonNumber", new Color(25/255f, 100/255f, 126/255f)
						},
						{
							"ExpactedAnswer", new Color(111/255f, 87/255f, 189/255f)
						},
						{
							"Text", new Color(188/255f, 183/255f, 165/255f)
						},
						{
							"TodayText", new Color(76/255f, 77/255f, 119/255f)
						},
						{
							"MoreButton", new Color(76/255f, 77/255f, 119/255f)
						},
						{
							"NumbersDisable", new Color(39/255f, 40/255f, 71/255f)
						},
						{
							"HintButton", new Color(161/255f, 158/255f, 114/255f)
						},
						{
							"HintText", new Color(31/255f, 32/255f, 65/255f)
						},
						{
							"Dot", new Color(188/255f, 183/255f, 165/255f)
						},
						{
							"Badge", new Color(161/255f, 158/255f, 114/255f)
						},
						{
							"HintTextBg", new Color(76/255f, 77/255f, 111/255f)
						}
					}
				}
			}
		}
	};

	/// <summary>
	/// Set by the first ManagerScript to wake, and read by other scripts through
	/// ThemeManagerScript.instance.
	/// </summary>
	public static ThemeManagerScript instance;

	/// <summary>
	/// Awake runs before any Start in the scene, so instance is ready when other scripts read it
	/// during their Start.
	/// </summary>
	void Awake ()
	{
		// Only the first object to wake claims the slot; any later copy keeps running but is never
		// stored here, so calls through instance always reach the first one.
		if (instance == null) {
			instance = this;
		}
	}

	/// <summary>
	/// Restores the saved theme at launch and paints the canvas before the first frame that Start
	/// affects.
	/// </summary>
	void Start ()
	{
		// getCurrentThemeName also writes the Classic default on a first launch, so from here on
		// PlayerPrefs always holds a theme name.
		setTheme (getCurrentThemeName (), false);
		// Runs only after the theme has been applied, so whatever this sound check changes on
		// screen happens after the recoloring.
		SoundManagerScript.instance.checkSoundButton();
    }

    /// <summary>
    /// Makes themeName the saved and active theme and repaints everything under canvas without a
    /// fade.
    /// </summary>
    public void setTheme (string themeName, bool withAnimation)
	{

		// The name is written to PlayerPrefs before the table lookup, so a name missing from
		// ThemeData is still saved while the next line throws KeyNotFoundException.
		updateThemeString (themeName);
		// ThemeData holds its values as object, so the color map has to be cast back; this cast
		// makes the theme current, whose colors other scripts read.
		currentTheme = (Dictionary<string, Color>)ThemeData [themeName] ["ThemeColors"];
		// getCurrentThemeName returns the name that was just saved, so this paints the same theme
		// and currentTheme and applyingTheme now both point to the same map.
		applyTheme (getCurrentThemeName (), canvas, false);
		
	}

	// used for drodown, to show the changed theme before confirmation
	public void applyTheme (string themeName, GameObject obj, bool withAnimaiton)
	{
		
		// Only applyingTheme changes here and currentTheme keeps its value, so a theme can be
		// previewed on a subtree without changing the saved or current theme; setTheme is what
		// makes it stick.
		applyingTheme = (Dictionary<string, Color>)ThemeData [themeName] ["ThemeColors"];
		// The fade flag goes straight through, so a caller can either fade every matched element
		// over 0.5 seconds or recolor them at once.
		loadTheme (obj, withAnimaiton);

	}

	/// <summary>
	/// Recolors applyingChild and then each of its descendants, depth first, with one call per
	/// GameObject; the recursion depth follows the depth of the hierarchy.
	/// </summary>
	public void loadTheme (GameObject applyingChild, bool withAnimation)
	{
        // A GameObject tagged Stop is left as it is, and because the method returns before the
        // child loop, its whole subtree is skipped too; this is how a branch is kept out of theme
        // recoloring.
        if(applyingChild.tag == "Stop")
        {
            return;
        }
		// An object is recolored when its tag is a key of applyingTheme, the map its color is read
		// from, so a preview skips tags the previewed theme has no color for. An untagged object
		// fails this test and is skipped, though its children are still visited.
		if (applyingTheme.ContainsKey (applyingChild.tag)) {
			// if text component 
			if (applyingChild.GetComponent<Text> ()) {
				// A Text component wins: an object with both Text and Image only has its Text
				// recolored.
				if (withAnimation) {
					// The DOTween fade runs for 0.5 seconds to the theme color, alpha included;
					// theme colors are built with three components, so alpha is 1 and a faded-out
					// element ends fully opaque.
					applyingChild.GetComponent<Text> ().DOColor (applyingTheme [applyingChild.tag], 0.5f);
				} else {
					// Color is a struct, so this is a copy that can be changed before it is
					// assigned back.
					Color appliedColor = applyingTheme[applyingChild.tag];
					// The element's current alpha is kept, so text that another script faded or
					// hid stays that way and only its RGB follows the theme; with an alpha of 0.4
					// and a theme color of (1, 1, 1, 1), the result is (1, 1, 1, 0.4).
					appliedColor.a = applyingChild.GetComponent<Text> ().color.a;
					applyingChild.GetComponent<Text> ().color = appliedColor;
				}

			} else {
				// Any matched object without Text is handled as an Image; the tags are expected to
				// sit only on objects that carry one of the two.
				if (withAnimation) {
					// The same 0.5-second DOTween fade as for Text, which also ends at the theme's
					// full alpha.
					applyingChild.GetComponent<Image> ().DOColor (applyingTheme [applyingChild.tag], 0.5f);
				} else {
					// The same copy-and-keep-alpha step as for Text, so a half-transparent Image
					// keeps its transparency after the color change.
					Color appliedColor = applyingTheme[applyingChild.tag];
					appliedColor.a = applyingChild.GetComponent<Image> ().color.a;
					applyingChild.GetComponent<Image> ().color = appliedColor;
				}
			}
		}

		// Every child is visited whether or not this object was recolored; only the Stop tag
		// prunes a branch.
		int childCount = applyingChild.transform.childCount;
		if (childCount != 0) {
			for (int i = 0; i < childCount; i++) {
				
				// Recursion goes into each child in sibling order and passes the same fade flag
				// down, so a whole subtree fades or snaps together.
				loadTheme (applyingChild.transform.GetChild (i).gameObject, withAnimation);

			}
		}
	}

	/// <summary>
	/// Reports the unlock flag held in memory in ThemeData; in the table only Classic starts as
	/// true, and an unknown name throws KeyNotFoundException.
	/// </summary>
	public bool isActive (string themeName)
	{
		// The value is stored boxed as object, so it is unboxed here; the entry must hold a bool
		// or the cast throws InvalidCastException.
		return (bool)ThemeData [themeName] ["isActive"];
	}

	/// <summary>
	/// Builds the label for a locked count-based theme: with no progress it gives the static lock
	/// text, otherwise the progress text with the remaining count filled in.
	/// </summary>
	public string changeText (string themeName, int totalCount, int currentCount)
	{

		// Zero progress means nothing to count down yet, so the plain goal text such as "Solve 25
		// puzzles" is shown instead of a countdown.
		if (currentCount == 0) {
			return (string)ThemeData [themeName] ["Lock Text"];
		} else {
			// Only some themes have a Progression Text entry, so this branch needs a theme that
			// does; the others, such as Hilbert's Choco Coffee, throw KeyNotFoundException here
			// when currentCount is not zero.
			string achievementProgression = (string)ThemeData [themeName] ["Progression Text"];
            // "0000" is the slot for the remaining count: for Thales of Maroon with totalCount 25
            // and currentCount 10, the text becomes "Just 15 more puzzles to solve!". The result
            // is not clamped, so a currentCount above totalCount shows a negative number.
            return achievementProgression.Replace("0000", totalCount - currentCount + "");
        }

	}

	/// <summary>
	/// Same as changeText but for progress texts that end in the bare word "day", such as the
	/// active-days themes, which need a singular or plural ending added.
	/// </summary>
	public string changeTextForActive (string themeName, int totalCount, int currentCount)
	{

		// As in changeText, a count of zero shows the goal text, such as "Be active for 3 days",
		// instead of a countdown.
		if (currentCount == 0) {
			return (string)ThemeData [themeName] ["Lock Text"];
		} else {
			// This needs a theme that has Progression Text; the ACTIVE_3 and ACTIVE_7 entries end
			// in "0000 more day" so the ending can be added below.
			string achievementProgression = (string)ThemeData [themeName] ["Progression Text"];
            // The remaining count drives both the plural choice and the number that replaces
            // "0000".
            int remainingCount = totalCount - currentCount;
            // Exactly one left gives the singular ending; any other value, including 0 or a
            // negative count, takes the plural one.
            if(remainingCount == 1)
            {
                // With totalCount 7 and currentCount 6 the result is "Good job! Stay active for 1
                // more day!".
                achievementProgression += "!";
            }
            else
            {
                // With totalCount 7 and currentCount 5 the result is "Good job! Stay active for 2
                // more days!".
                achievementProgression += "s!";
            }
            // The ending is added before the replacement, so only the "0000" slot changes and the
            // added "!" or "s!" stays as it is.
            return achievementProgression.Replace ("0000", remainingCount+"");
        }

	}

	/// <summary>
	/// Maps an achievement id such as "CRACK_25" to the key of the theme it unlocks, here "Thales
	/// of Maroon"; the ids in the table are all different, so at most one theme matches.
	/// </summary>
	public string getNameByAchievementId (string id)
	{
		// A linear scan over all 17 entries; every entry has an AchievementId key, so the lookup
		// inside the loop never throws.
		foreach (KeyValuePair<string, Dictionary<string, object>> entry in ThemeData) {
			// The match uses ordinal string equality, so case matters: "crack_25" matches nothing.
			if ((string)entry.Value ["AchievementId"] == id) {
				return entry.Key;
			}
		}

		// Callers get an empty string, not null, when no theme matches, so they should check for
		// it before passing the result to methods that index ThemeData.
		return string.Empty;
	}

    /// <summary>
    /// Gives the position shared by themeNameList, themeNameInfo and mathematiciansNames, so one
    /// index reads all three; Classic is 0 and "Fibonacci's Blue Series" is 16.
    /// </summary>
    public int getThemeIndexByName(string themeName)
    {
        // IndexOf returns -1 for a name not in the list, and that value throws
        // ArgumentOutOfRangeException if used to index the other lists.
        return themeNameList.IndexOf(themeName);
    }

    /// <summary>
    /// Saves the chosen theme name so the next launch restores it through getCurrentThemeName in
    /// Start.
    /// </summary>
    public void updateThemeString(string theme)
    {
        PlayerPrefs.SetString("Theme", theme);
        // Save flushes to disk at once, so the choice survives even if the app is killed before it
        // quits normally.
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Returns the saved theme name, or on a first launch saves and returns Classic, so callers
    /// always get a non-empty name.
    /// </summary>
    public string getCurrentThemeName()
    {
        if (PlayerPrefs.HasKey("Theme"))
        {
            // The stored string is returned without checking it against ThemeData, so a name that
            // is not in the table fails later, at the first lookup that uses it.
            return PlayerPrefs.GetString("Theme");
        } else
        {
            // Writing the default here means later calls take the branch above, and setTheme in
            // Start saves Classic again anyway.
            PlayerPrefs.SetString("Theme", "Classic");
            // Along with the theme name, an integer 0 is stored under the key "Classic" on a first
            // launch.
            PlayerPrefs.SetInt("Classic", 0);
            // Both default values are flushed together, so a later launch finds the Theme key and
            // skips this branch.
            PlayerPrefs.Save();
            return "Classic";
        }
    }
}
