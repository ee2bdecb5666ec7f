/*
 * Three loading strategy kinds; Quick, value 0, is the default.
 */
namespace Pelvitix.PellaRel.Application.Core.Services.Loading.Strategy;

public enum LoadingStrategyType
{
    Quick,
    Background,
    Full
}
