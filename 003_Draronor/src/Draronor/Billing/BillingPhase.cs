/*
 * The stages an in-app billing flow moves through, from initialization to consumption.
 */
namespace Draronor.Billing
{
    public enum BillingPhase
    {
        Initialize,
        CheckUnfulfiled,
        Purchase,
        Consume
    }
}
