/*
 * Static factories for the scripted conversations shown outside exploration. Each call builds a
 * new Dialog whose sentences each take a number, a speaker name and a text key. On entering the
 * map, CampaignMain picks one of the witch, crafting, dungeon-building, rose or epilogue dialogs.
 * Several conversations end with a sentence carrying a fourth string, such as GO_TO_SHOP.
 */
using UnityEngine;
using UnityEngine.UI;

public class OutOfExplorationDialogs
{
    /// <summary>
    /// A single sentence. CampaignMain shows it once the shop is accessible and the dialog's id is
    /// not in dialogAlreadyViewed.
    /// </summary>
    public static Dialog getDialogForWitch()
    {
        return new Dialog()
        {
            dialogSentenceList = {
				new DialogSentence (1, "witch", "TEXT_Q1_AFTER_EXPLO_WITCH", "GO_TO_SHOP"),
			}
        };


    }

    /// <summary>
    /// Eleven sentences. CampaignMain shows it once the workshop is accessible, and only the last
    /// sentence carries GO_TO_WORKSHOP.
    /// </summary>
    public static Dialog getDialogForCrafting()
    {
        return new Dialog()
        {
            dialogSentenceList = {
                new DialogSentence (2, "wood_worker", "TEXT_Q2_AFTER_EXPLO_CRAFTING_1"),
                new DialogSentence (1, "char_1", "TEXT_Q2_AFTER_EXPLO_CRAFTING_2"),
                new DialogSentence (1, "char_0", "TEXT_Q2_AFTER_EXPLO_CRAFTING_3"),
                new DialogSentence (2, "wood_worker", "TEXT_Q2_AFTER_EXPLO_CRAFTING_4"),
                new DialogSentence (1, "char_0", "TEXT_Q2_AFTER_EXPLO_CRAFTING_5"),
                new DialogSentence (2, "wood_worker", "TEXT_Q2_AFTER_EXPLO_CRAFTING_6"),
                new DialogSentence (1, "char_0", "TEXT_Q2_AFTER_EXPLO_CRAFTING_7"),
                new DialogSentence (1, "char_1", "TEXT_Q2_AFTER_EXPLO_CRAFTING_8"),
                new DialogSentence (1, "char_0", "TEXT_Q2_AFTER_EXPLO_CRAFTING_9"),
                new DialogSentence (1, "char_1", "TEXT_Q2_AFTER_EXPLO_CRAFTING_10"),
				new DialogSentence (2, "wood_worker", "TEXT_Q2_AFTER_EXPLO_CRAFTING_11", "GO_TO_WORKSHOP"),

			}
        };
    }

    /// <summary>
    /// Five sentences, none of which has a fourth argument.
    /// </summary>
    public static Dialog getDialogForManor()
    {
        return new Dialog()
        {
            dialogSentenceList = {
				new DialogSentence (1, "char_0", "TEXT_Q5_1"),
				new DialogSentence (1, "char_1", "TEXT_Q5_2"),
				new DialogSentence (2, "char_2", "TEXT_Q5_3"),
				new DialogSentence (1, "char_1", "TEXT_Q5_4"),
				new DialogSentence (1, "char_0", "TEXT_Q5_5"),
			}
        };
    }

    /// <summary>
    /// Twelve sentences alternating between char_0 with 1 and char_1 with 2. CampaignMain also
    /// requires a build that is neither demo nor console before showing it.
    /// </summary>
    public static Dialog getDialogForDungeonBuilding()
    {
        return new Dialog()
        {
            dialogSentenceList = {
                new DialogSentence (1, "char_0", "TEXT_AFTER_EXPLO_DUNGEON_CREATION_1"),
                new DialogSentence (2, "char_1", "TEXT_AFTER_EXPLO_DUNGEON_CREATION_2"),
                new DialogSentence (1, "char_0", "TEXT_AFTER_EXPLO_DUNGEON_CREATION_3"),
                new DialogSentence (2, "char_1", "TEXT_AFTER_EXPLO_DUNGEON_CREATION_4"),
                new DialogSentence (1, "char_0", "TEXT_AFTER_EXPLO_DUNGEON_CREATION_5"),
                new DialogSentence (2, "char_1", "TEXT_AFTER_EXPLO_DUNGEON_CREATION_6"),
                new DialogSentence (1, "char_0", "TEXT_AFTER_EXPLO_DUNGEON_CREATION_7"),
                new DialogSentence (2, "char_1", "TEXT_AFTER_EXPLO_DUNGEON_CREATION_8"),
                new DialogSentence (1, "char_0", "TEXT_AFTER_EXPLO_DUNGEON_CREATION_9"),
                new DialogSentence (2, "char_1", "TEXT_AFTER_EXPLO_DUNGEON_CREATION_10"),
                new DialogSentence (1, "char_0", "TEXT_AFTER_EXPLO_DUNGEON_CREATION_11"),
                new DialogSentence (2, "char_1", "TEXT_AFTER_EXPLO_DUNGEON_CREATION_12", "GO_TO_DUNGEON_BUILDER"),

			}

        };
    }

    /// <summary>
    /// Six sentences between char_0 and villager, none with a fourth argument.
    /// </summary>
    public static Dialog getDialogForHeroic()
    {
        return new Dialog()
        {
            dialogSentenceList = {
				new DialogSentence (1, "char_0", "TUTO_HEROIC_1"),
				new DialogSentence (2, "villager", "TUTO_HEROIC_2"),
				new DialogSentence (2, "villager", "TUTO_HEROIC_3"),
				new DialogSentence (1, "char_0", "TUTO_HEROIC_4"),
				new DialogSentence (2, "villager", "TUTO_HEROIC_5"),
				new DialogSentence (1, "char_0", "TUTO_HEROIC_6"),
			}
        };
    }

    /// <summary>
    /// Fourteen sentences. CampaignMain shows it from quest 25 on while the player lacks character
    /// 9, passing infoContainer, and it ends with GET_ROSE_CAMPAIGN.
    /// </summary>
    public static Dialog getDialogForRose()
    {
        return new Dialog()
        {
            dialogSentenceList = {
				new DialogSentence (2, "char_9", "TEXT_Q24_ROSE_1"),
				new DialogSentence (1, "char_0", "TEXT_Q24_ROSE_2"),
				new DialogSentence (2, "char_9", "TEXT_Q24_ROSE_3"),
				new DialogSentence (1, "char_1", "TEXT_Q24_ROSE_4"),
				new DialogSentence (1, "char_4", "TEXT_Q24_ROSE_5"),
				new DialogSentence (2, "char_9", "TEXT_Q24_ROSE_6"),
				new DialogSentence (1, "char_4", "TEXT_Q24_ROSE_7"),
				new DialogSentence (1, "char_1", "TEXT_Q24_ROSE_8"),
				new DialogSentence (1, "char_0", "TEXT_Q24_ROSE_9"),
				new DialogSentence (1, "char_3", "TEXT_Q24_ROSE_10"),
				new DialogSentence (2, "char_9", "TEXT_Q24_ROSE_11"),
				new DialogSentence (1, "char_4", "TEXT_Q24_ROSE_12"),
				new DialogSentence (1, "char_2", "TEXT_Q24_ROSE_13"),
				new DialogSentence (2, "char_9", "TEXT_Q24_ROSE_14", "GET_ROSE_CAMPAIGN"),
			}
        };
    }


    /// <summary>
    /// Eleven sentences, all spoken by unknown. CampaignMain shows it at quest number 69 and
    /// records EPILOGUE_DIALOG itself; the last sentence carries LAUNCH_INDIVIDUAL_EPILOGUES.
    /// </summary>
    public static Dialog getDialogForEpilogue()
    {
        return new Dialog()
        {
            dialogSentenceList = {
                new DialogSentence (1, "unknown", "TEXT_EPILOGUE_1"),
                new DialogSentence (1, "unknown", "TEXT_EPILOGUE_2"),
                new DialogSentence (1, "unknown", "TEXT_EPILOGUE_3"),
                new DialogSentence (1, "unknown", "TEXT_EPILOGUE_4"),
                new DialogSentence (1, "unknown", "TEXT_EPILOGUE_5"),
                new DialogSentence (1, "unknown", "TEXT_EPILOGUE_6"),
                new DialogSentence (1, "unknown", "TEXT_EPILOGUE_7"),
                new DialogSentence (1, "unknown", "TEXT_EPILOGUE_8"),
                new DialogSentence (1, "unknown", "TEXT_EPILOGUE_9"),
                new DialogSentence (1, "unknown", "TEXT_EPILOGUE_10"),
                new DialogSentence (1, "unknown", "TEXT_EPILOGUE_11", "LAUNCH_INDIVIDUAL_EPILOGUES"),
			}
        };
    }
}
