/*
 * Looks up the first queue controller in the list whose effect type matches the request and tells
 * it to play, doing nothing when no entry matches.
 */
using UnityEngine;
using System.Collections.Generic;
/********************************************************************************
* Data:02.16.2015                                                               *
* Description:激活指令动画       	*
/*******************************************************************************/
public class TopEffectController : MonoBehaviour
{
    public List<InstructionQueueController> InstructionQueueList;

    /// <summary>
    /// Linear scan that stops at the first match, so if two entries share an EffectType only the
    /// earlier one is ever returned; an empty list yields null.
    /// </summary>
    private InstructionQueueController CompearQueueListType(EffectType vType)
    {
        InstructionQueueController TempInstructionQueueController = null;
        for (int i = 0; i < InstructionQueueList.Count; i++)
        {
            if (vType == InstructionQueueList[i].EffectType)
            {
                TempInstructionQueueController = InstructionQueueList[i];
                break;
            }
        }
        return TempInstructionQueueController;
    }

    public void PlayEffect(EffectType vType)
    {
        //只能获取准确的状态为真实的脚本，否则为Null;
        InstructionQueueController TempInstructionQueueController = CompearQueueListType(vType);
        // An unmatched type is silently ignored rather than raising an error.
        if(TempInstructionQueueController == null)
        {
            return;
        }
        TempInstructionQueueController.PlayEffect();
    }
}
