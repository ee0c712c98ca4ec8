/*
 * Identifies which power-up tip applies; zero is the default state.
 */
using UnityEngine;

public enum PowerupTipState
{
	PTS_DEFAULT		= 0,
	PTS_MAGIC_ARROW		= 1,
	PTS_SLEEPY_HOURGLASS		= 2,
	PTS_ELECTRIC_BUTTERFLY		= 3
}
