/*
 * Lists anchoring modes: two upper corners, right, left and HPERCENTAGE.
 */
using UnityEngine;

public enum AnchorType
{
    UPPER_LEFT, UPPER_RIGHT, RIGHT, LEFT, HPERCENTAGE
}
