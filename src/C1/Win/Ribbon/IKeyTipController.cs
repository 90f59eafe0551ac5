/*
 * Supplies the elements of the next key-tip level and clears them on Escape.
 */
using System.Collections.Generic;

namespace C1.Win.Ribbon
{
    internal interface IKeyTipController
    {
        void RegisterKeyTips(List<IFloatiePlacement> hotTrackElement);
        void ClearKeyTips();
    }
}
