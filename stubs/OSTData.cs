// Stand-in for the data wrapper, a sibling part of the larger program (OSTData.Interface,
// OSTData.Wrapper): answers from the project's entity lists and its active selection.
using System.Collections.Generic;
using System.Linq;
using OSTData.Interface;
using TGS.DataInterface.DataModel;
using TGS.DataInterface.DataModel.Entity;
using TGSProjectManage;

namespace OSTData.Interface
{
    public interface OSTProjectInterface
    {
        ProjectEntity GetActivateProject();
        SITE GetActivateSite();
        WellEntity GetActivateWell();
        WellBore GetActivateWellBore();
        SurveyScenario GetActiveSurveyScenario();
        SurveyHeader GetSurveyHeader(string surveyHeaderId);
    }
}

namespace OSTData.Wrapper
{
    public class OSTProjectWrapper : OSTProjectInterface
    {
        private readonly TGSProject _project;

        public OSTProjectWrapper(TGSProject project)
        {
            _project = project;
        }

        private string Active(DataStructureType type)
        {
            return _project.GetActivateDataGuid(type);
        }

        public ProjectEntity GetActivateProject()
        {
            return _project.GetList<ProjectEntity>()
                .FirstOrDefault(e => e.project_id == Active(DataStructureType.DatStructTypPROJECT));
        }

        public SITE GetActivateSite()
        {
            return _project.GetList<SITE>().FirstOrDefault(e => e.site_id == Active(DataStructureType.DatStructTypSITE));
        }

        public WellEntity GetActivateWell()
        {
            return _project.GetList<WellEntity>().FirstOrDefault(e => e.well_id == Active(DataStructureType.DatStructTypWELL));
        }

        public WellBore GetActivateWellBore()
        {
            return _project.GetList<WellBore>()
                .FirstOrDefault(e => e.wellbore_id == Active(DataStructureType.DatStructTypWELLBORE));
        }

        public SurveyScenario GetActiveSurveyScenario()
        {
            return GetSurveyScenario(Active(DataStructureType.DatStructTypSURVEYSCENARIO));
        }

        public SurveyScenario GetSurveyScenario(string scenarioId)
        {
            return _project.GetList<SurveyScenario>().FirstOrDefault(e => e.survey_scenario_id == scenarioId);
        }

        public SurveyHeader GetSurveyHeader(string surveyHeaderId)
        {
            return _project.GetList<SurveyHeader>().FirstOrDefault(e => e.survey_header_id == surveyHeaderId);
        }

        public List<SurveyStation> GetSurveyStations(string surveyHeaderId)
        {
            return _project.GetList<SurveyStation>().Where(e => e.survey_header_id == surveyHeaderId).ToList();
        }

        public List<SurveyProgram> GetSurveyProgramsByDefSurveyID(string defSurveyHeaderId)
        {
            return _project.GetList<SurveyProgram>().Where(e => e.def_survey_header_id == defSurveyHeaderId).ToList();
        }

        public List<DefinitiveSurveyStation> GetDefinitiveSurveyList(string defSurveyHeaderId)
        {
            return _project.GetList<DefinitiveSurveyStation>()
                .Where(e => e.def_survey_header_id == defSurveyHeaderId).ToList();
        }
    }
}
