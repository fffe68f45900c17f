// Plays the CRM server's part for the opportunity callout, the way the host calls it after an
// opportunity is saved: makes the contexts (entity type code 3, the given id) and a post image
// whose last Value element is the estimated revenue, then calls PostCreate or PostUpdate.
// Usage: OpportunityCallout.exe create|update <opportunityId> <estimatedValue>
using System;
using Microsoft.Crm.Callout;
using Microsoft.Crm.Callout.Opportunity;

class Program
{
	static int Main(string[] args)
	{
		if (args.Length != 3 || (args[0] != "create" && args[0] != "update"))
		{
			Console.Error.WriteLine("usage: OpportunityCallout.exe create|update <opportunityId> <estimatedValue>");
			return 2;
		}
		CalloutEntityContext entityContext = new CalloutEntityContext(3, new Guid(args[1]));
		string postImage = "<BusinessEntity Name=\"opportunity\"><Properties><Property Name=\"estimatedvalue\"><Value>" + args[2] + "</Value></Property></Properties></BusinessEntity>";
		UpdateOpportunityCloseProbability callout = new UpdateOpportunityCloseProbability();
		if (args[0] == "create")
			callout.PostCreate(new CalloutUserContext(), entityContext, postImage);
		else
			callout.PostUpdate(new CalloutUserContext(), entityContext, postImage, postImage);
		Console.WriteLine(args[0] + " handled for opportunity " + args[1]);
		return 0;
	}
}
