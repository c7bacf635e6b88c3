/*
 * Declares an empty class whose only member is a parameterless constructor.
 */
using SharedTools.DatabaseTools;

using LogicProcessor.Structures;
using AddonManager.Logic;


namespace CourierAddons.Processor
{
    class MappingProcessor
    {

        public MappingProcessor()
        {

        }
    }
}
