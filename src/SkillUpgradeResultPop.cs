/*
 * Reuses the confirm popup's display unchanged as a separate instance, shown after an upgrade
 * succeeds.
 */
using UnityEngine;

public class SkillUpgradeResultPop : SkillUpgradeConfirmPop
{
	
}
