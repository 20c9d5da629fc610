/*
 * Plays main-menu effect animations, tracking up to two active effects, and shows CFObject when an
 * effect named Credits or CreditsFendator finishes. Start plays the first entry after half a
 * second, and pressing C deactivates this object and plays entries 1 and 2 together. Each play
 * hides the effect already in its slot before activating the new one, and each callback empties
 * its slot once the animation ends.
 */
using UnityEngine;

[System.Serializable]
public class MainMenuEffectData
{
    public EffectManager m_effect_sync;
    public string m_name;
    public Vector3 m_position_offset;
}

public class MainMenuEffects : MonoBehaviour 
{	
	/// <summary>
	/// Shown when an effect object named Credits or CreditsFendator finishes its animation.
	/// </summary>
	public GameObject CFObject;
    public MainMenuEffectData[] m_effects;
    /// <summary>
    /// Parallel to m_effects: index i holds m_effects[i].m_name.
    /// </summary>
    string[] m_effect_names;
    int m_effect_index = 0;

    public EffectManager m_ActiveEffect;
    public EffectManager m_ActiveEffect2;
	
	void Start () 
	{
		if(CFObject == null )
			CFObject = GameObject.FindGameObjectWithTag("CFObject");
		
        m_effect_names = new string[m_effects.Length];
        int i = 0;
        foreach (MainMenuEffectData effect in m_effects)
        {
            m_effect_names[i] = effect.m_name;
            i++;
        }
        PlayEffect(0, 0.5f);
	}
	
	public bool m_force_effects_to_origin = true;
	void PlayEffect(int effect_idx, float delay = 0.0f)
	{
        if (m_ActiveEffect != null)
            m_ActiveEffect.gameObject.SetActive(false);

        // effect_idx must be a valid index into m_effects; Start needs at least one entry for
        // index 0.
        m_ActiveEffect = m_effects[effect_idx].m_effect_sync;
        m_ActiveEffect.gameObject.SetActive(true);
		// When true, the stored offset replaces the local position, so the effect sits at its
		// parent's origin plus the offset.
		if(m_force_effects_to_origin)
			m_ActiveEffect.transform.localPosition = m_effects[effect_idx].m_position_offset;

		m_ActiveEffect.PlayAnimation(delay, AnimationCallback1);
	}

    void PlayEffect2(int effect_idx, int effect_idx2, float delay = 0.0f)
    {
        if (m_ActiveEffect != null)
            m_ActiveEffect.gameObject.SetActive(false);
        if (m_ActiveEffect2 != null)
            m_ActiveEffect2.gameObject.SetActive(false);

        m_ActiveEffect = m_effects[effect_idx].m_effect_sync;
        m_ActiveEffect2 = m_effects[effect_idx2].m_effect_sync;
        m_ActiveEffect.gameObject.SetActive(true);
        m_ActiveEffect2.gameObject.SetActive(true);
        if (m_force_effects_to_origin)
        {
            m_ActiveEffect.transform.localPosition = m_effects[effect_idx].m_position_offset;
            m_ActiveEffect2.transform.localPosition = m_effects[effect_idx2].m_position_offset;
        }

        m_ActiveEffect.PlayAnimation(delay, AnimationCallback1);
        m_ActiveEffect2.PlayAnimation(delay, AnimationCallback2);
    }
	
	void Update () 
	{
        if (CFInput.GetKeyDown(KeyCode.C))
        {
            gameObject.SetActive(false);
            PlayEffect2(1, 2, 0.0f);
        }
	}
	
	void AnimationCallback1()
	{
		 if(m_ActiveEffect != null)
            CallBackForEffects(m_ActiveEffect);
        // Emptying the slot means a later play will not deactivate an effect that has already
        // finished.
        m_ActiveEffect = null;
	}

    void AnimationCallback2()
    {
        if (m_ActiveEffect2 != null)
            CallBackForEffects(m_ActiveEffect2);
        m_ActiveEffect2 = null;
    }

    // special callbacks
    void CallBackForEffects(EffectManager effect)
    {
        GameObject effectObject = effect.gameObject;
        // The match is exact and case-sensitive, and both names lead to the same action.
        if (effectObject.name.Equals("Credits"))
        {
            CFObject.SetActive(true);
        }

        if (effectObject.name.Equals("CreditsFendator"))
        {
            CFObject.SetActive(true);
        }
    }
}
