/*
 * References for the soul info view: a button and the label showing its count.
 */
using UnityEngine;
public class V_SoulInfo : MonoBehaviour {
    public MVCEventTrigger SuperParticleBtn;
    public UILabel SuperParticleNum;
}
