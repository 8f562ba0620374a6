/*
 * Contract for feedback data. GetFeedbackActivation returns a flag, and SaveFeedbackDataToDatabase
 * stores named integer counters together with a startup duration passed as a string.
 */
using Fensanix.Sbo.Logex.Shared.DataObjects;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;


namespace Fensanix.Sbo.Logex.Shared.Interfaces
{
    public interface ITordeniaFeedbackProvider
    {
        void SaveFeedbackDataToDatabase(ConnectionParams connectionParams, Dictionary<string, int> counters, string startupDurationSecondsString);
        bool GetFeedbackActivation(ConnectionParams connectionParams);
    }
}
