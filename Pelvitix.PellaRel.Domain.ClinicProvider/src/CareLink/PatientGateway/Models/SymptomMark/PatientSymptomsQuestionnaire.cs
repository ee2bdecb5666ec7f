using System.Collections.Generic;

namespace Pelvitix.PellaRel.Domain.ClinicProvider.CareLink.PatientGateway.Models.SymptomMark
{
    /// <summary>
    /// The questions that the patient answers when marking a symptom on the monitor, in one
    /// language, as the patient gateway gives them.
    /// </summary>
    public class PatientSymptomsQuestionnaire
    {
        public string Language { get; set; }

        public List<PatientSymptomsQuestion> PatientSymptomsQuestions { get; set; }
    }

    public class PatientSymptomsQuestion
    {
        public int QuestionId { get; set; }

        public int OrderIndex { get; set; }

        /// <summary>
        /// A PatientSymptomsQuestionTypes value.
        /// </summary>
        public int QuestionType { get; set; }

        public string QuestionKey { get; set; }

        public string QuestionDescriptionKey { get; set; }

        public string QuestionText { get; set; }

        public string QuestionDescriptionText { get; set; }

        public List<PatientSymptomsAnswer> Answers { get; set; }
    }

    public class PatientSymptomsAnswer
    {
        public int AnswerId { get; set; }

        public int OrderIndex { get; set; }

        public string AnswerKey { get; set; }

        public string AnswerDescriptionKey { get; set; }

        public string AnswerText { get; set; }

        public string AnswerDescriptionText { get; set; }
    }

    /// <summary>
    /// The kinds of question: the symptoms (several may be chosen), what the patient was doing
    /// (one answer), and a "none of these" answer that starts chosen.
    /// </summary>
    public enum PatientSymptomsQuestionTypes
    {
        ChooseOneQuestion = 1,
        MultiSelect = 2,
        NoneOfTheseOption = 3,
    }

    /// <summary>
    /// A question as the symptom-marking screens show it.
    /// </summary>
    public class PatientSymptomsJournalQuestion
    {
        public int QuestionId { get; set; }

        public int OrderedIndex { get; set; }

        public string QuestionKey { get; set; }

        public string QuestionDescriptionKey { get; set; }

        public string QuestionText { get; set; }

        public string QuestionDescriptionText { get; set; }
    }

    /// <summary>
    /// An answer as the symptom-marking screens show it.
    /// </summary>
    public class PatientSymptomsJournalAnswer
    {
        public int AnswerId { get; set; }

        public int OrderedIndex { get; set; }

        public string AnswerKey { get; set; }

        public string AnswerDescriptionKey { get; set; }

        public string AnswerText { get; set; }

        public string AnswerDescriptionText { get; set; }
    }
}
