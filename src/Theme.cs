/*
 * Inspector-editable colour set: top and bottom background colours for normal play, game over and
 * success, plus an obstacle colour.
 */
using UnityEngine;
using System;

[Serializable]
public class Theme
{
    public Color m_backgroundColorTopNormal;
    public Color m_backgroundColorBottomNormal;
    public Color m_backgroundColorTopGameOver;
    public Color m_backgroundColorBottomGameOver;
    public Color m_backgroundColorTopSuccess;
    public Color m_backgroundColorBottomSuccess;
    public Color m_obstacleColorNormal;
}
