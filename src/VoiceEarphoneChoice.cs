/*
 * An earphone input variant that adds nothing to VoiceEarphoneInput's behaviour.
 */
using UnityEngine;

public class VoiceEarphoneChoice : VoiceEarphoneInput
{

}
