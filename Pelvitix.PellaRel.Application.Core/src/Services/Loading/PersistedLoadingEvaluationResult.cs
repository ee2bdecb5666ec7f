/*
 * Keeps a reduced copy of a loading evaluation result, holding only its app notification and
 * launch-versus-resume flag, and can rebuild a result from them. Everything else in the rebuilt
 * result, such as status and navigation action, is left at its default value.
 */
using Pelvitix.PellaRel.Domain.DataProvider.ConfigurationDataProvider;

namespace Pelvitix.PellaRel.Application.Core.Services.Loading
{
    public class PersistedLoadingEvaluationResult
    {
        /// <summary>
        /// nameof makes the key's value the text of its own name.
        /// </summary>
        public static readonly string LoadingEvaluationResultKey = nameof(LoadingEvaluationResultKey);

        public PersistedLoadingEvaluationResult(LoadingEvaluationResult evaluationResult)
        {
            // A null argument leaves both properties at their defaults.
            if (evaluationResult != null)
            {
                this.AppNotification = evaluationResult.AppNotification;
                this.IsLaunchNotResume = evaluationResult.IsLaunchNotResume;
            }
        }

        public AppNotification? AppNotification { get; set; }

        public bool IsLaunchNotResume { get; set; }

        public LoadingEvaluationResult ConvertToLoadingEvaluationResult()
        {
            return new LoadingEvaluationResult
            {
                AppNotification = this.AppNotification,
                IsLaunchNotResume = IsLaunchNotResume,
            };
        }

        public LoadingEvaluationResult ConvertToLoadingEvaluationResult(int option)
        {
            return new LoadingEvaluationResult
            {
                AppNotification = this.AppNotification,
                IsLaunchNotResume = IsLaunchNotResume,
            };
        }
    }
}
