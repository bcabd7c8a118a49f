/*
 * Keeps a bounded undo history and redo history of image adjustment parameters for one review
 * window, each list holding its newest entry at index 0 and at most ten entries. AddHistoy records
 * a new state and empties the redo list; Undo and Redo move the caller's current parameters onto
 * the opposite list while loading the newest entry of the chosen list into the same reference. The
 * field-presence flags ulFieldPresents0 to ulFieldPresents3 are combined by bitwise OR as entries
 * are pushed, and crop fields are forced equal across the undo history.
 * checkOldAdjustmentParameters compares two parameter sets over a fixed field list.
 */
using System;
using System.Collections.Generic;
using LanveNor.Manager.ImageProcessingManager;

namespace LanveNor.Main.MainProcess
{
    /// <summary>
    /// Undo/Redo general-purpose class
    /// </summary>
    public class UndoRedo
    {
        /// <summary>
        /// Cap shared by both lists. It sets their initial capacity, and the Count == Capacity
        /// checks in AddHistoy and pushList remove the oldest entry before an insert, so each list
        /// stays at ten entries and its capacity does not grow.
        /// </summary>
        const int UNDOREDO_MAX = 10;
        /// <summary>
        /// Undo history, newest state at index 0 and oldest at the end; Undo reads index 0 and both
        /// trimming paths remove from the end.
        /// </summary>
        private System.Collections.Generic.List<ClassAdjustmentParameters> m_undoStackList = new System.Collections.Generic.List<ClassAdjustmentParameters>(UNDOREDO_MAX);    // Undo (Undo) - History
        /// <summary>
        /// Redo history in the same order; within this class it is filled only by Undo and emptied
        /// by AddHistoy and ClearHistoy.
        /// </summary>
        private System.Collections.Generic.List<ClassAdjustmentParameters> m_redoStackList = new System.Collections.Generic.List<ClassAdjustmentParameters>(UNDOREDO_MAX);    // Redo (redo) - History

        //
        // ｘAdjustment　history　Added
        //
        public void AddHistoy(ClassAdjustmentParameters clsAdjustmentParameters)                            
        {
            // A new edit starts a new branch, so states that could have been redone are discarded
            // first.
            m_redoStackList.Clear();                                                                        
            // When ten entries are held, the oldest (last index) is dropped so the insert below
            // keeps the count at ten.
            if (m_undoStackList.Count == m_undoStackList.Capacity)                                          
            {
                m_undoStackList.RemoveAt(m_undoStackList.Count - 1);                                        
            }

            // The history holds the object returned by clone, which keeps the caller's instance
            // itself out of the list.
            ClassAdjustmentParameters clsNewAdjustmentParameters = clsAdjustmentParameters.clone();         

            // Update cut area
            UpdateTrimmingPos(clsNewAdjustmentParameters);

            // Back group
            if (m_undoStackList.Count != 0)
            {
                // The new entry inherits every flag set in the current newest entry, which itself
                // carries its predecessors' flags, so flags only accumulate: if index 0 holds 0x1
                // in ulFieldPresents0 and the new state has 0x4, the stored entry gets 0x5.
                clsNewAdjustmentParameters.ulFieldPresents0 |= m_undoStackList[0].ulFieldPresents0;
                clsNewAdjustmentParameters.ulFieldPresents1 |= m_undoStackList[0].ulFieldPresents1;
                clsNewAdjustmentParameters.ulFieldPresents2 |= m_undoStackList[0].ulFieldPresents2;
                clsNewAdjustmentParameters.ulFieldPresents3 |= m_undoStackList[0].ulFieldPresents3;
            }

            m_undoStackList.Insert(0, clsNewAdjustmentParameters);												// Undo - History has been added 
        }

        /// <summary>
        /// Copies size, trimming edges and aspect ratio from the given parameters into every entry
        /// of the undo list (not the redo list), so stepping back through undo does not change the
        /// crop. AddHistoy calls it before inserting, so the new entry's crop is applied to all
        /// older ones.
        /// </summary>
        public void UpdateTrimmingPos(ClassAdjustmentParameters clsAdjustParam)
        {
            foreach (ClassAdjustmentParameters clsHistory in m_undoStackList)
            {
                // Update cut area
                clsHistory.usWidth = clsAdjustParam.usWidth;
                clsHistory.usHeight = clsAdjustParam.usHeight;
                clsHistory.usTrimmingLeft = clsAdjustParam.usTrimmingLeft;
                clsHistory.usTrimmingRight = clsAdjustParam.usTrimmingRight;
                clsHistory.usTrimmingTop = clsAdjustParam.usTrimmingTop;
                clsHistory.usTrimmingBottom = clsAdjustParam.usTrimmingBottom;
                clsHistory.eAspectRatio = clsAdjustParam.eAspectRatio;// for Leica Q
            }
        }

        //
        // ｘUndo
        //
        public void Undo(ref ClassAdjustmentParameters clsAdjustmentParameters)
        {
            // Does nothing on an empty undo list, which also keeps popList from indexing an empty
            // list; the upper bound holds as long as entries only enter through the capped
            // inserts.
            if (m_undoStackList.Count >= 1 && m_undoStackList.Count <= UNDOREDO_MAX)
            {
                // The current state must be cloned before popList, because popList writes the
                // restored entry into this same reference.
                ClassAdjustmentParameters clsOldAdjustmentParameters = clsAdjustmentParameters.clone();
                popList(m_undoStackList, ref clsAdjustmentParameters);															                                // Undo - History rearwardly
                // The saved current state takes the restored entry's flags in place of its own.
                clsOldAdjustmentParameters.ulFieldPresents0 = clsAdjustmentParameters.ulFieldPresents0;
                clsOldAdjustmentParameters.ulFieldPresents1 = clsAdjustmentParameters.ulFieldPresents1;
                clsOldAdjustmentParameters.ulFieldPresents2 = clsAdjustmentParameters.ulFieldPresents2;
                clsOldAdjustmentParameters.ulFieldPresents3 = clsAdjustmentParameters.ulFieldPresents3;
                // Trace: undo list [A, B], current C. The caller ends with A's values, the clone
                // of C gets A's flags, and pushList ORs in B's flags (B is now the undo top)
                // before placing it at redo index 0, leaving undo [B].
                pushList(m_redoStackList, clsOldAdjustmentParameters);																                                // Redo - History First of all Added                                 
            }
        }

        /// <summary>
        /// You behold Back buffer The amount of the left arm （= Undo number of times）
        /// </summary>
        /// <returns></returns>
        public int getUndoStackListCount()
        {
            // Number of Undo calls that will still restore a state, from 0 to 10.
            return m_undoStackList.Count;
        }

        /// <summary>
        /// To buffer The amount of the left arm （= Redo number of times）
        /// </summary>
        /// <returns></returns>
        public int getRedoStackListCount()
        {
            // Number of Redo calls that will still restore a state, from 0 to 10.
            return m_redoStackList.Count;
        }

        //
        // ｘRedo
        //
        public void Redo(ref ClassAdjustmentParameters clsAdjustmentParameters)
        {
            // Mirror of Undo on the redo list: an empty redo list leaves the caller's parameters
            // unchanged; otherwise the current state is cloned, replaced by the newest redo entry,
            // given that entry's flags and pushed onto the undo list.
            if (m_redoStackList.Count >= 1 && m_redoStackList.Count <= UNDOREDO_MAX)
            {
                ClassAdjustmentParameters clsOldAdjustmentParameters = clsAdjustmentParameters.clone();																            // Back way A adjustment value The correction
                popList(m_redoStackList, ref clsAdjustmentParameters);															                                // Redo - History rearwardly				
                clsOldAdjustmentParameters.ulFieldPresents0 = clsAdjustmentParameters.ulFieldPresents0;
                clsOldAdjustmentParameters.ulFieldPresents1 = clsAdjustmentParameters.ulFieldPresents1;
                clsOldAdjustmentParameters.ulFieldPresents2 = clsAdjustmentParameters.ulFieldPresents2;
                clsOldAdjustmentParameters.ulFieldPresents3 = clsAdjustmentParameters.ulFieldPresents3;
                // Continuing the Undo trace: Redo restores the clone of C into the caller's
                // reference and puts a clone of A, carrying C's flags OR'd with B's, back at undo
                // index 0 ahead of B.
                pushList(m_undoStackList, clsOldAdjustmentParameters);														                                    // Undo - History First of all Added
            }
        }
        
        //
        // ｘPush
        //
        public void pushList(System.Collections.Generic.List<ClassAdjustmentParameters> stackList, ClassAdjustmentParameters clsAdjustmentParameters)
        {
            // Pushing onto a full list drops its last (oldest) entry first, so the eleventh state
            // pushed loses the oldest one.
            if (stackList.Count == stackList.Capacity)                                                  // Management of max value re to buffer 
            {
                stackList.RemoveAt(stackList.Count - 1);                                                // delete the oldest one
            }

            // Back group
            if (m_undoStackList.Count != 0)
            {
                // The flags OR'd in always come from the undo list's index 0, whichever list is
                // the target: after Undo that is the entry below the one just popped, and in Redo
                // it is the undo top the new entry is about to cover.
                clsAdjustmentParameters.ulFieldPresents0 |= m_undoStackList[0].ulFieldPresents0;
                clsAdjustmentParameters.ulFieldPresents1 |= m_undoStackList[0].ulFieldPresents1;
                clsAdjustmentParameters.ulFieldPresents2 |= m_undoStackList[0].ulFieldPresents2;
                clsAdjustmentParameters.ulFieldPresents3 |= m_undoStackList[0].ulFieldPresents3;
            }

            stackList.Insert(0, clsAdjustmentParameters);                                               // Undo - History has been added 
        }

        //
        // ｘPop
        //
        public void popList(System.Collections.Generic.List<ClassAdjustmentParameters> stackList, ref ClassAdjustmentParameters parameter)
        {
            // Precondition: stackList holds at least one entry, or indexing 0 throws
            // ArgumentOutOfRangeException; Undo and Redo check this first. copy is given the
            // caller's reference by ref and runs before the entry is removed.
            stackList[0].copy(ref parameter);															// Redo - History first copy to   
            stackList.RemoveAt(0);																		// Redo - History first Delete
        }

        //
        // ｘUndo/Ｒedo　history　Of All clear
        //
        public void ClearHistoy()
        {
            // Empties both lists without touching the caller's current parameters;
            // MainProcess.clearUndoRedoBuffer also resets the window's saved old parameters after
            // calling this.
            m_undoStackList.Clear();
            m_redoStackList.Clear();
        }

        //
        // ｘOld　And　Adjustment　Check value　matches　With the exception of　Of The parameter
        //
        public bool checkOldAdjustmentParameters(ClassAdjustmentParameters oldParam, ClassAdjustmentParameters newParam)
        {
            // Returns true only when every field checked below is equal in both sets, stopping at
            // the first difference. Fields not listed, such as size, trimming edges, aspect ratio,
            // window ID, presence flags and data pointers, do not affect the result. A null
            // argument throws NullReferenceException.
            if (oldParam.usGCRemovalColor != newParam.usGCRemovalColor) {                       return false;   }
            if (oldParam.bColorHPCorrectionSwitch != newParam.bColorHPCorrectionSwitch) {       return false;   }
            if (oldParam.bFilmGrainSwitch != newParam.bFilmGrainSwitch) {                       return false;   }
            if (oldParam.bFlash != newParam.bFlash) {                                           return false;   }
            if (oldParam.bMonochromeHPCorrectionSwitch != newParam.bMonochromeHPCorrectionSwitch) {   return false;   }
            if (oldParam.bVignettingEffectSwitch != newParam.bVignettingEffectSwitch) {         return false;   }
            if (oldParam.eColorAberrationSwitch != newParam.eColorAberrationSwitch) {           return false;   }
            if (oldParam.eColorMode != newParam.eColorMode) {                                   return false;   }
            if (oldParam.eDefringeSwitch != newParam.eDefringeSwitch) {                         return false;   }
            if (oldParam.eProcessMode != newParam.eProcessMode) {                               return false;   }
            if (oldParam.eProcessVersion != newParam.eProcessVersion) {                         return false;   }
            if (oldParam.eSensorModel != newParam.eSensorModel) {                               return false;   }
            if (oldParam.eWhiteBalancePreset != newParam.eWhiteBalancePreset) {                 return false;   }
            // The loupe lock rectangle counts as changed if any of its four edges differs.
            if (oldParam.rcLoupeLockImagePixel.top != newParam.rcLoupeLockImagePixel.top ||
                 oldParam.rcLoupeLockImagePixel.left != newParam.rcLoupeLockImagePixel.left ||
                 oldParam.rcLoupeLockImagePixel.bottom != newParam.rcLoupeLockImagePixel.bottom ||
                 oldParam.rcLoupeLockImagePixel.right != newParam.rcLoupeLockImagePixel.right)
            {
                            return false;
                 }

            // Rational values are compared by numerator and denominator separately, so 1/2 and 2/4
            // count as different.
            if (oldParam.srBandingNoiseColor.slDen != newParam.srBandingNoiseColor.slDen ||
                 oldParam.srBandingNoiseColor.slNum != newParam.srBandingNoiseColor.slNum)
            {
                            return false;
                 }
            if (oldParam.srBandingNoiseMonochrome.slDen != newParam.srBandingNoiseMonochrome.slDen ||
                 oldParam.srBandingNoiseMonochrome.slNum != newParam.srBandingNoiseMonochrome.slNum)
            {
                            return false;
                 }
            if (oldParam.srResidualColor.slDen != newParam.srResidualColor.slDen ||
                 oldParam.srResidualColor.slNum != newParam.srResidualColor.slNum)
            {
                            return false;
                 }
            if (oldParam.srResidualMonochrome.slDen != newParam.srResidualMonochrome.slDen ||
                 oldParam.srResidualMonochrome.slNum != newParam.srResidualMonochrome.slNum)
            {
                            return false;   
                     }
            if (oldParam.srChromaNoiseColor.slDen != newParam.srChromaNoiseColor.slDen ||
                 oldParam.srChromaNoiseColor.slNum != newParam.srChromaNoiseColor.slNum)
            {
                            return false;
                 }
           if (oldParam.srColorAberrationBlue.slDen != newParam.srColorAberrationBlue.slDen ||
                 oldParam.srColorAberrationBlue.slNum != newParam.srColorAberrationBlue.slNum)
            {
                            return false;
                 }
            if (oldParam.srColorAberrationProfile.slDen != newParam.srColorAberrationProfile.slDen ||
                 oldParam.srColorAberrationProfile.slNum != newParam.srColorAberrationProfile.slNum)
            {
                            return false;
                 }

            if (oldParam.srColorAberrationRed.slDen != newParam.srColorAberrationRed.slDen ||
                 oldParam.srColorAberrationRed.slNum != newParam.srColorAberrationRed.slNum)
            {
                            return false;
                 }
            if (oldParam.srContrastColor.slDen != newParam.srContrastColor.slDen ||
                 oldParam.srContrastColor.slNum != newParam.srContrastColor.slNum)
            {
                            return false;
                 }
            if (oldParam.srContrastMonochrome.slDen != newParam.srContrastMonochrome.slDen ||
                 oldParam.srContrastMonochrome.slNum != newParam.srContrastMonochrome.slNum)
            {
                            return false;
                 }

            if (oldParam.srDefringeGreenFuzziness.slDen != newParam.srDefringeGreenFuzziness.slDen ||
                 oldParam.srDefringeGreenFuzziness.slNum != newParam.srDefringeGreenFuzziness.slNum)
            {
                            return false;
                 }
            if (oldParam.srDefringeGreenRange.slDen != newParam.srDefringeGreenRange.slDen ||
                 oldParam.srDefringeGreenRange.slNum != newParam.srDefringeGreenRange.slNum)
            {
                            return false;
                 }

            if (oldParam.srDefringeMagentaFuzziness.slDen != newParam.srDefringeMagentaFuzziness.slDen ||
                 oldParam.srDefringeMagentaFuzziness.slNum != newParam.srDefringeMagentaFuzziness.slNum)
            {
                            return false;
                 }
            if (oldParam.srDefringeMagentaRange.slDen != newParam.srDefringeMagentaRange.slDen ||
                 oldParam.srDefringeMagentaRange.slNum != newParam.srDefringeMagentaRange.slNum)
            {
                            return false;
                 }
            if (oldParam.srExposureCamera.slDen != newParam.srExposureCamera.slDen ||
                 oldParam.srExposureCamera.slNum != newParam.srExposureCamera.slNum)
            {
                            return false;
                 }
            if (oldParam.srExposureColor.slDen != newParam.srExposureColor.slDen ||
                 oldParam.srExposureColor.slNum != newParam.srExposureColor.slNum)
            {
                            return false;
                 }
            if (oldParam.srExposureMonochrome.slDen != newParam.srExposureMonochrome.slDen ||
                 oldParam.srExposureMonochrome.slNum != newParam.srExposureMonochrome.slNum)
            {
                            return false;
                 }

            if (oldParam.srFilmGrainRoughness.slDen != newParam.srFilmGrainRoughness.slDen ||
                 oldParam.srFilmGrainRoughness.slNum != newParam.srFilmGrainRoughness.slNum)
            {
                            return false;
                 }
            if (oldParam.srFilmGrainSize.slDen != newParam.srFilmGrainSize.slDen ||
                 oldParam.srFilmGrainSize.slNum != newParam.srFilmGrainSize.slNum)
            {
                            return false;
                 }
            if (oldParam.srHighlightColor.slDen != newParam.srHighlightColor.slDen ||
                 oldParam.srHighlightColor.slNum != newParam.srHighlightColor.slNum)
            {
                            return false;
                 }
            if (oldParam.srHighlightCorrection.slDen != newParam.srHighlightCorrection.slDen ||
                 oldParam.srHighlightCorrection.slNum != newParam.srHighlightCorrection.slNum)
            {
                            return false;
                 }
            if (oldParam.srHighlightMonochrome.slDen != newParam.srHighlightMonochrome.slDen ||
                 oldParam.srHighlightMonochrome.slNum != newParam.srHighlightMonochrome.slNum)
            {
                            return false;
                 }

            if (oldParam.srLumaNoiseColor.slDen != newParam.srLumaNoiseColor.slDen ||
                 oldParam.srLumaNoiseColor.slNum != newParam.srLumaNoiseColor.slNum)
            {
                            return false;
                 }
            if (oldParam.srLumaNoiseMonochrome.slDen != newParam.srLumaNoiseMonochrome.slDen ||
                 oldParam.srLumaNoiseMonochrome.slNum != newParam.srLumaNoiseMonochrome.slNum)
            {
                            return false;
                 }
            if (oldParam.srSaturationColor.slDen != newParam.srSaturationColor.slDen ||
                 oldParam.srSaturationColor.slNum != newParam.srSaturationColor.slNum)
            {
                            return false;
                 }
            if (oldParam.srShadowColor.slDen != newParam.srShadowColor.slDen ||
                 oldParam.srShadowColor.slNum != newParam.srShadowColor.slNum)
            {
                            return false;
                 }
            if (oldParam.srShadowMonochrome.slDen != newParam.srShadowMonochrome.slDen ||
                 oldParam.srShadowMonochrome.slNum != newParam.srShadowMonochrome.slNum)
            {
                            return false;
                 }
            if (oldParam.srSharpnessColor.slDen != newParam.srSharpnessColor.slDen ||
                 oldParam.srSharpnessColor.slNum != newParam.srSharpnessColor.slNum)
            {
                            return false;
                 }
            if (oldParam.srSharpnessMonochrome.slDen != newParam.srSharpnessMonochrome.slDen ||
                 oldParam.srSharpnessMonochrome.slNum != newParam.srSharpnessMonochrome.slNum)
            {
                            return false;
                 }

            if (oldParam.srVignettingEffectAmount.slDen != newParam.srVignettingEffectAmount.slDen ||
                 oldParam.srVignettingEffectAmount.slNum != newParam.srVignettingEffectAmount.slNum)
            {
                            return false;
                 }
            if (oldParam.srVignettingEffectMidpoint.slDen != newParam.srVignettingEffectMidpoint.slDen ||
                 oldParam.srVignettingEffectMidpoint.slNum != newParam.srVignettingEffectMidpoint.slNum)
            {
                            return false;
                 }
            if (oldParam.srX3FillLightColor.slDen != newParam.srX3FillLightColor.slDen ||
                 oldParam.srX3FillLightColor.slNum != newParam.srX3FillLightColor.slNum)
            {
                            return false;
                 }
            if (oldParam.srX3FillLightMonochrome.slDen != newParam.srX3FillLightMonochrome.slDen ||
                 oldParam.srX3FillLightMonochrome.slNum != newParam.srX3FillLightMonochrome.slNum)
            {
                            return false;
                 }
            if (oldParam.srWhiteBalanceTemperature.slDen != newParam.srWhiteBalanceTemperature.slDen ||
                 oldParam.srWhiteBalanceTemperature.slNum != newParam.srWhiteBalanceTemperature.slNum)
            {
                            return false;
                 }

            // The remaining checks cover the defringe hues, the developing designation and the
            // per-channel colour adjust, colour mixing and monochrome tone values.
            if (oldParam.ssDefringeGreenHue != newParam.ssDefringeGreenHue) {               return false;   }
            if (oldParam.ssDefringeMagentaHue != newParam.ssDefringeMagentaHue) {           return false;   }
            if (oldParam.uiDevelopingDesignation != newParam.uiDevelopingDesignation) {     return false;   }
            if (oldParam.usColorAdjustBlue != newParam.usColorAdjustBlue) {                 return false;   }
            if (oldParam.usColorAdjustGreen != newParam.usColorAdjustGreen) {               return false;   }
            if (oldParam.usColorAdjustRed != newParam.usColorAdjustRed) {                   return false;   }
            if (oldParam.usColorMixingBlue != newParam.usColorMixingBlue) {                 return false;   }
            if (oldParam.usColorMixingGreen != newParam.usColorMixingGreen) {               return false;   }
            if (oldParam.usColorMixingRed != newParam.usColorMixingRed) {                   return false;   }
            if (oldParam.usMonochromeToneBlue != newParam.usMonochromeToneBlue) {           return false;   }
            if (oldParam.usMonochromeToneGreen != newParam.usMonochromeToneGreen) {         return false;   }
            if (oldParam.usMonochromeToneRed != newParam.usMonochromeToneRed) {             return false;   }

            // Reached only when no compared field differs.
            return true;
        }
    }
}
