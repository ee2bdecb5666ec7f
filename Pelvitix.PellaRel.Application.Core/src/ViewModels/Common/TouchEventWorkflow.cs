/*
 * Workflows started by touch; None is last, value 2, so it is not the default.
 */
namespace Pelvitix.PellaRel.Application.Core.ViewModels.Common;

public enum TouchEventWorkflow
{
    SymptomMarkingStart,
    ManualTransmissionStart,
    None
}
