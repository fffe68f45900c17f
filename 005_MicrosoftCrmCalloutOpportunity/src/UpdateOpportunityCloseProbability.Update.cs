using System;

using Microsoft.Crm.Callout.Opportunity.crmservice;

namespace Microsoft.Crm.Callout.Opportunity
{
	public partial class UpdateOpportunityCloseProbability
	{
		#region Private Methods

		/// <summary>
		/// Writes the predicted close probability, rounded to a whole number, and the estimated
		/// revenue onto the opportunity. An empty or bad value leaves the opportunity unchanged and
		/// the error text is kept.
		/// </summary>
		private void UpdatePredictiveRatingOpportunityClosureProbabilityToOpportunityEntiy(string OpportunityGuid, string PredictiveClosureProbability, string EstimatedRevenueValue)
		{
			try
			{
				opportunity objOpportunity = new opportunity();
				objOpportunity.opportunityid = new Key();
				objOpportunity.opportunityid.Value = new Guid(OpportunityGuid);
				objOpportunity.closeprobability = new CrmNumber();
				objOpportunity.closeprobability.Value = (int)Math.Round(decimal.Parse(PredictiveClosureProbability));
				objOpportunity.estimatedvalue = new CrmMoney();
				objOpportunity.estimatedvalue.Value = decimal.Parse(EstimatedRevenueValue);
				m_CrmService.Update(objOpportunity);
			}
			catch(Exception ex)
			{
				this.m_ErrorMessage = ex.ToString();
			}
		}

		#endregion
	}
}
