/*
 * Holds two float values, TexnolForce and DisainForce, with no logic.
 */
using UnityEngine;


public class Parametrs
{
    
    public float TexnolForce;
    public float DisainForce;
}
