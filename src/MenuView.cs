/*
 * Holds only a reference back to its MenuModel, with no behaviour of its own.
 */
using System.Xml.Serialization;
using UnityEngine;
using UnityEngine.UI;

public class MenuView : MonoBehaviour {
    public MenuModel model;

    
}
