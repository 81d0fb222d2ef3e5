// Stand-in for the anti-collision engine, a sibling part of the larger program
// (OnePlan.AntiCollision): holds the last scan's results, read from the active project's
// ScanResult.xml, which the host's engine would have computed.
using System.Collections.Generic;
using System.Linq;
using TGSProjectManage;

namespace OnePlan.AntiCollision
{
    /// <summary>One scan station of the reference design against an offset design.</summary>
    public class ScanResult
    {
        public string OftDesignId;
        public double RMD, RTVD, OMD, OTVD, RAxisZ, OAxisZ, OAxisX, OAxisY, CCSepDist, EdgeSepDist, ScanRatio;
    }

    /// <summary>The closest approach to one offset design.</summary>
    public class ActiveResult
    {
        public string OftDesignId;
        public ScanResult Result;
        public string WarningLevel;
    }

    public class ACProcInstance
    {
        private static readonly ACProcInstance _instance = new ACProcInstance();

        public static ACProcInstance Instance()
        {
            return _instance;
        }

        /// <summary>The results grouped by offset design, in file order.</summary>
        public Dictionary<string, List<ScanResult>> ACResultDict
        {
            get
            {
                var dict = new Dictionary<string, List<ScanResult>>();
                foreach (var result in ProjectManager.ActiveProject.GetList<ScanResult>())
                {
                    if (!dict.ContainsKey(result.OftDesignId))
                        dict.Add(result.OftDesignId, new List<ScanResult>());
                    dict[result.OftDesignId].Add(result);
                }
                return dict;
            }
        }

        public List<ActiveResult> GetActiveResult()
        {
            return ACResultDict.Select(pair =>
            {
                var closest = pair.Value.OrderBy(r => r.ScanRatio).First();
                return new ActiveResult
                {
                    OftDesignId = pair.Key, Result = closest, WarningLevel = GetWarningLevel(closest.ScanRatio)
                };
            }).ToList();
        }

        /// <summary>Separation factor levels: below 1.0, 1.0 to 1.5, above 1.5.</summary>
        public string GetWarningLevel(double ratio)
        {
            if (ratio < 1.0)
                return "Stop Drilling";
            return ratio <= 1.5 ? "Warning" : "Safe";
        }
    }
}
