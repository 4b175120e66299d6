/*
 * Adds nothing to CombatUnitProxy; it only gives story units their own type.
 */
using UnityEngine;
using PathologicalGames;

public class StoryUnitProxy :CombatUnitProxy
{

}
