/*
 * Builds the quest list as one line per quest, "Detail : count", from QuestManager's kill, eat and
 * task lists in that order, and puts it in QuestText.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Lists the open quests and how many of each are still needed.
/// </summary>
public class QuestStats : MonoBehaviour
{
	public Text QuestText;

	/// <summary>
	/// The text is rebuilt each time the panel is shown, so the counts are current when it opens.
	/// </summary>
	void OnEnable ()
	{
		UpdateTast ();
	}

	public void UpdateTast ()
	{
		QuestManager quests = SingletonForScripts<QuestManager>.Instance;
		string text = string.Empty;
		foreach (QuestManager.KillSameTypeQuest quest in quests.KillObjects) {
			text += quest.Detail + " : " + quest.killNumberOfObject + "\n";
		}
		foreach (QuestManager.EatType quest in quests.EatObj) {
			text += quest.Detail + " : " + quest.EatNumber + "\n";
		}
		foreach (QuestManager.Task quest in quests.TaskObj) {
			text += quest.Detail + " : " + quest.Number + "\n";
		}
		QuestText.text = text;
	}
}
