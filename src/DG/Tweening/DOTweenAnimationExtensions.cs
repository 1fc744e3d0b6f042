/*
 * Adds an extension that tells whether a type is a given base type or derives from it.
 */
using System;
using DG.DOTweenEditor;
using UnityEditor;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;


namespace DG.Tweening
{
    public static class DOTweenAnimationExtensions
    {
  
        public static bool IsSameOrSubclassOf(this Type t, Type tBase) { return t.IsSubclassOf(tBase) || t == tBase; }
    }
}
