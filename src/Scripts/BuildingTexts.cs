/*
 * Picks the line a building or character says when the player comes near. The type and one random
 * roll decide the line. Library and bar lines can then be replaced by refusals, based on time, the
 * player's state and the selected building. JOE, MAGGIE and BILL lines depend on their
 * relationship status in StoryManager. BRIDGE lines depend on the player's homeless reputation.
 * The method reads static game state: TimeManager, Tramp, Building, StoryManager, HomelessManager
 * and GameManager. It returns "Null" when nothing assigns a line.
 */
using UnityEngine;

public static class BuildingTexts {

	public enum Types {JOB, SHOP, CLINIC, LIBRARY, BAR, BRIDGE, JOE, MAGGIE, BILL};

	public static string GetText(Types theType) {
		// This default is returned when no case assigns a line, for example when a relationship
		// status matches none of the cases.
		string buildingText = "Null";

		// The int overload of Random.Range excludes 6, so r is 0 to 5. Every branch uses this same
		// roll.
		int r = Random.Range (0, 6);

		switch (theType) {
		case Types.JOB:
			switch (r) {
			case 0:
				buildingText = "So, you're looking for work...";
				break;
			case 1:
				buildingText = "We may have some positions available soon.";
				break;
			case 2:
				buildingText = "I'm not sure we have anything for you...";
				break;
			case 3:
				buildingText = "Perhaps this job is suitable?";
				break;
			case 4:
				buildingText = "It doesn't pay much, but how about this?";
				break;
			case 5:
				buildingText = "Good to see people like you finding a job.";
				break;
			case 6:
				buildingText = "We might not be hiring right now.";
				break;
			}
			break;
		case Types.SHOP:
			switch (r) {
			case 0:
				buildingText = "You gonna buy somethin'?";
				break;
			case 1:
				buildingText = "We have new stock everyday.";
				break;
			case 2:
				buildingText = "Check back tomorrow to see what's on sale.";
				break;
			case 3:
				buildingText = "You'd better not steal anything...";
				break;
			case 4:
				buildingText = "Buy something or get out.";
				break;
			case 5:
				buildingText = "You'd better have some money.";
				break;
			case 6:
				buildingText = "...";
				break;
			}
			break;
		case Types.CLINIC:
			switch (r) {
			case 0:
				buildingText = "How are you feeling today?";
				break;
			case 1:
				buildingText = "Do you need something looked at?";
				break;
			case 2:
				buildingText = "We don't have any narcotics in this building...";
				break;
			case 3:
				buildingText = "Can you afford this treatment?";
				break;
			case 4:
				buildingText = "I'm guessing you don't have insurance.";
				break;
			case 5:
				buildingText = "Ok, let's see what the damage is...";
				break;
			case 6:
				buildingText = "...";
				break;
			}
			break;
		case Types.LIBRARY:
			switch (r) {
			case 0:
				buildingText = "Please be quiet in the library.";
				break;
			case 1:
				buildingText = "You could educate yourself in here.";
				break;
			case 2:
				buildingText = "Oh, it's another one.";
				break;
			case 3:
				buildingText = "Are you in here just because of the cold?";
				break;
			case 4:
				buildingText = "There's nothing like escaping into a good book.";
				break;
			case 5:
				buildingText = "Please behave yourself in here.";
				break;
			case 6:
				buildingText = "...";
				break;
			}

			// The hour is compared after 12 is subtracted for display. If CLOSED_HOUR were 18, the
			// text would read "6PM".
			if(TimeManager.hours > LibraryMenu.CLOSED_HOUR) {
				buildingText = "Sorry, we close after "+(LibraryMenu.CLOSED_HOUR-12)+"PM.";
			}

			// The checks below run in order and overwrite each other, so the last one that matches
			// wins. A building that turns away the homeless overrides both the closing-hour line
			// and the hygiene line.
			if(Tramp.theTramp != null) {
				// Entry is refused when hygiene is under 20, or when the player is drunk without
				// the MASKING_MASTER malady.
				if(Tramp.theTramp.hygiene < 20f || ((Tramp.theTramp.isDrunk && !MaladyManager.instance.HasMalady(MaladyTypes.MASKING_MASTER)))) {
					buildingText = "Sorry, but I can't let you in here like that...";
				}
			}

			if(Building.currentSelectedBuilding != null && Building.currentSelectedBuilding.willTurnAwayHomeless) {
				buildingText = "Sorry, but we've had complaints about homeless in here lately...";
			}
			break;
		case Types.BAR:
			switch (r) {
			case 0:
				buildingText = "You bein' served?";
				break;
			case 1:
				buildingText = "What'll it be?";
				break;
			case 2:
				buildingText = "Don't cause any trouble.";
				break;
			case 3:
				buildingText = "You got cash?";
				break;
			case 4:
				buildingText = "I''ll cut you off if things get out of hand...";
				break;
			case 5:
				buildingText = "One moment please...";
				break;
			case 6:
				buildingText = "...";
				break;
			}

			// The bar has only this one refusal check, applied after the random line.
			if(Building.currentSelectedBuilding != null && Building.currentSelectedBuilding.willTurnAwayHomeless) {
				buildingText = "Sorry, but we've had complaints about homeless in here lately...";
			}
			break;
		case Types.JOE:
			switch(StoryManager.instance.joeRelationshipStatus) {
			case RelationshipStatus.STRANGER:
				// In these character switches, default covers r values 0, 4 and 5, so the first
				// line has a 3 in 6 chance. Each other line has 1 in 6.
				switch(r) {
				default:
					buildingText = "Hey, this is our area.";
					break;
				case 1:
					buildingText = "What are you doing here?";
					break;
				case 2:
					buildingText = "Please, don't tell anyone about our place.";
					break;
				case 3:
					buildingText = "Sorry, we don't know you well enough.";
					break;
				}
				break;
			case RelationshipStatus.HATED:
				switch(r) {
				default:
					buildingText = "You're not welcome here.";
					break;
				case 1:
					buildingText = "Hey! Stay the fuck away from here!";
					break;
				case 2:
					buildingText = "You shouldn't be here.";
					break;
				case 3:
					buildingText = "I have nothing to say to you.";
					break;
				}
				break;
			case RelationshipStatus.LIKED:
			case RelationshipStatus.TRUSTED:
				switch(r) {
				default:
					buildingText = "Hey, good to see you.";
					break;
				case 1:
					buildingText = "Well look who it is! How's things?";
					break;
				case 2:
					buildingText = "Hi! You wanna sit and join me?";
					break;
				case 3:
					buildingText = "Ah, always good to see a friendly face.";
					break;
				}
				break;
			}
			break;
		case Types.MAGGIE:
			switch(StoryManager.instance.maggieRelationshipStatus) {
			case RelationshipStatus.STRANGER:
				switch(r) {
				default:
					buildingText = "Hey, this is our area.";
					break;
				case 1:
					buildingText = "What are you doing here?";
					break;
				case 2:
					buildingText = "Please, don't tell anyone about our place.";
					break;
				case 3:
					buildingText = "Sorry, we don't know you well enough.";
					break;
				}
				break;
			case RelationshipStatus.HATED:
				switch(r) {
				default:
					buildingText = "You're not welcome here.";
					break;
				case 1:
					buildingText = "Hey! Stay the fuck away from here!";
					break;
				case 2:
					buildingText = "You shouldn't be here.";
					break;
				case 3:
					buildingText = "I have nothing to say to you.";
					break;
				}
				break;
			case RelationshipStatus.LIKED:
			case RelationshipStatus.TRUSTED:
				switch(r) {
				default:
					buildingText = "Hey, good to see you.";
					break;
				case 1:
					buildingText = "Well look who it is! How's things?";
					break;
				case 2:
					buildingText = "Hi! You wanna sit and join me?";
					break;
				case 3:
					buildingText = "Ah, always good to see a friendly face.";
					break;
				}
				break;
			}
			break;
		case Types.BILL:
			switch(StoryManager.instance.billRelationshipStatus) {
			case RelationshipStatus.STRANGER:
				// A stranger Bill always says "..." whatever the roll.
				buildingText = "...";
				break;
			case RelationshipStatus.HATED:
				switch(r) {
				default:
					buildingText = "Ah fuck, it's you.";
					break;
				case 1:
					buildingText = "You ain't welcome here.";
					break;
				case 2:
					buildingText = "You had your chances. Bugger off.";
					break;
				case 3:
					buildingText = "I have nothing to say to you.";
					break;
				}
				break;
			case RelationshipStatus.LIKED:
			case RelationshipStatus.TRUSTED:
				switch(r) {
				default:
					buildingText = "Hey, good to see you.";
					break;
				case 1:
					buildingText = "Well look who it is! How's things?";
					break;
				case 2:
					buildingText = "Hey, come warm yourself by the fire.";
					break;
				case 3:
					buildingText = "Ah, always good to see a friendly face.";
					break;
				}
				break;
			}
			break;
		case Types.BRIDGE:
			// Unlike the library branch, this reads Tramp.theTramp with no null check, so it
			// requires the player to exist.
			float rep = Tramp.theTramp.homelessReputation;

			// Three reputation tiers. Below the trade requirement is wary, from there up to the
			// rest requirement offers trade, and at or above it is friendly. If the trade
			// requirement were lower than the rest requirement, a reputation between the two would
			// get the middle tier.
			if(rep < HomelessManager.TradeReputationRequirement) {
				// r 0–1, r 2–3 and r 4–5 each give one line, so every line has a 1 in 3 chance.
				switch(r) {
				case 0:
				case 1:
					buildingText = "Who's there?!";
					break;
				case 2:
				case 3:
					buildingText = "Hey, this is my spot.";
					break;
				default:
					buildingText = "I don't know you...";
					break;
				}
			}
			else if(rep < HomelessManager.RestReputationRequirement) {
				switch(r) {
				case 0:
				case 1:
					buildingText = "I've seen ya around... wanna trade?";
					break;
				case 2:
				case 3:
					buildingText = "Others 'ave been saying good things about you";
					break;
				default:
					buildingText = "Oh, it's you.";
					break;
				}
			}
			else {
				switch(r) {
				case 0:
				case 1:
					buildingText = "Hey there buddy, come warm yourself.";
					break;
				case 2:
				case 3:
					buildingText = "Yo, wassup?";
					break;
				default:
					buildingText = "You're a good person.";
					break;
				}
			}

			// After day 15, a reputation under 15 overrides whatever tier line was chosen above.
			if(Tramp.theTramp.homelessReputation < 15f && GameManager.theGameManager.dayCount > 15) {
				buildingText = "You've got guts, showing your face around here.";
			}
			break;
		}

		return buildingText;
	}
}
