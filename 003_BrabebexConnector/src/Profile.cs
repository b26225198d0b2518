/*
 * Holds a user's profile fields. Gender, birth date, orientation, relationship status and online
 * status are nullable, so "not set" stays distinct from any real value. Paired helpers turn the
 * three enum fields into display text and parse that text back: each Get...String static takes a
 * nullable value, each Get... instance method applies the same mapping to this profile's property,
 * and each Get...Object static reverses it. Null or unmapped values become "Not Specified", and
 * the parsers return null for any text they do not know, so the string tables in all three methods
 * of a pair must stay identical.
 */
using System;

namespace Brabebex.Connector {
    /// <summary>
    ///     Describes User's profile
    /// </summary>
#pragma warning disable RECS0062
    public class Profile {
        /// <summary>
        ///     Domain of user profile
        /// </summary>
        public Domain Domain { get; set; }

        /// <summary>
        ///     User login
        /// </summary>
        public string Login { get; set; }

        /// <summary>
        /// Email of current user
        /// </summary>
        public string EMail { get; set; }

        /// <summary>
        ///     User's name
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        ///     User's gender
        /// </summary>
        public Gender? Gender { get; set; }

        /// <summary>
        ///     User's Birth Date
        /// </summary>
        public DateTime? BirthDate { get; set; }

        /// <summary>
        ///     User's sex orientation
        /// </summary>
        public Orientation? Orientation { get; set; }

        /// <summary>
        ///     User 'about me' description
        /// </summary>
        public string AboutMe { get; set; }

        /// <summary>
        ///     User's relationship status
        /// </summary>
        public RelationshipStatus? RelationshipStatus { get; set; }

        /// <summary>
        ///     User's phone number
        /// </summary>
        public string Phone { get; set; }

        /// <summary>
        ///     User's online status
        /// </summary>
        public OnlineStatus? OnlineStatus { get; set; }

        /// <summary>
        /// Both null and NoAnswer fall through the switch to "Not Specified". For example,
        /// Orientation.Bi gives "Bisexual", and GetOrientationObject("Bisexual") gives Bi back.
        /// </summary>
        public static string GetOrientationString( Orientation? orientation )
        {
            if( orientation != null )
                switch( orientation.Value )
                {
                    case Connector.Orientation.Bi:
                        return "Bisexual";

                    case Connector.Orientation.Gay:
                        return "Gay";

                    case Connector.Orientation.Hetero:
                        return "Hetero";

                    case Connector.Orientation.Other:
                        return "Other";
                }

            return "Not Specified";
        }

        /// <summary>
        /// Matching uses string ==, which is ordinal and case-sensitive, so "bisexual" or " Gay"
        /// returns null; a null argument also returns null.
        /// </summary>
        public static Orientation? GetOrientationObject( string orientation )
        {
            if( orientation == "Bisexual" )
                return Connector.Orientation.Bi;

            if( orientation == "Gay" )
                return Connector.Orientation.Gay;

            if( orientation == "Hetero" )
                return Connector.Orientation.Hetero;

            if( orientation == "Other" )
                return Connector.Orientation.Other;

            // "Not Specified" also lands here, so the text from GetOrientationString(NoAnswer)
            // parses back to null, not to NoAnswer.
            return null;
        }

        /// <summary>
        /// Uses the same table as GetOrientationString, applied to this profile's Orientation
        /// property; keep both in step when adding an enum member.
        /// </summary>
        public string GetOrientation()
        {
            if( Orientation != null )
                switch( Orientation.Value )
                {
                    case Connector.Orientation.Bi:
                        return "Bisexual";

                    case Connector.Orientation.Gay:
                        return "Gay";

                    case Connector.Orientation.Hetero:
                        return "Hetero";

                    case Connector.Orientation.Other:
                        return "Other";
                }

            return "Not Specified";
        }

        public string GetBirthDate()
        {
            if( BirthDate == null )
                return "Not Specified";

            // The "d" format is the current culture's short date pattern, so field order and
            // separators differ between cultures; no method here parses this text back.
            return BirthDate.Value.ToString( "d" );
        }

        /// <summary>
        /// Mirrors GetGenderString for this profile's Gender property; null gives "Not Specified".
        /// </summary>
        public string GetGender()
        {
            if( Gender != null )
                switch( Gender.Value )
                {
                    case Connector.Gender.Male:
                        return "Male";

                    case Connector.Gender.Female:
                        return "Female";
                }

            return "Not Specified";
        }

        public static string GetGenderString( Gender? gender )
        {
            if( gender != null )
                switch( gender.Value )
                {
                    case Connector.Gender.Male:
                        return "Male";

                    case Connector.Gender.Female:
                        return "Female";
                }

            return "Not Specified";
        }

        /// <summary>
        /// Accepts only the exact text "Male" or "Female" that GetGenderString produces; anything
        /// else, including null and "Not Specified", yields null.
        /// </summary>
        public static Gender? GetGenderObject( string gender )
        {
            if( gender == "Male" )
                return Connector.Gender.Male;

            if( gender == "Female" )
                return Connector.Gender.Female;

            return null;
        }

        /// <summary>
        /// Uses the same nine-way table as GetRelationshipStatusString, applied to this profile's
        /// RelationshipStatus property; every RelationshipStatus member has a case, so only null
        /// reaches "Not Specified".
        /// </summary>
        public string GetRelationshipStatus()
        {
            if( RelationshipStatus != null )
                switch( RelationshipStatus.Value )
                {
                    case Connector.RelationshipStatus.Divorced:
                        return "Divorced";

                    case Connector.RelationshipStatus.Engaged:
                        return "Engaged";

                    case Connector.RelationshipStatus.InARelationship:
                        return "In A Relationship";

                    case Connector.RelationshipStatus.ItsComplicated:
                        return "It's Complicated";

                    case Connector.RelationshipStatus.Married:
                        return "Married";

                    case Connector.RelationshipStatus.OpenRelationship:
                        return "Open Relationship";

                    case Connector.RelationshipStatus.Separated:
                        return "Separated";

                    case Connector.RelationshipStatus.Single:
                        return "Single";

                    case Connector.RelationshipStatus.Widowed:
                        return "Widowed";
                }

            return "Not Specified";
        }

        /// <summary>
        /// Multi-word members get spaces and an apostrophe in their display text, e.g.
        /// ItsComplicated gives "It's Complicated" and InARelationship gives "In A Relationship".
        /// </summary>
        public static string GetRelationshipStatusString( RelationshipStatus? relationships )
        {
            if( relationships != null )
                switch( relationships.Value )
                {
                    case Connector.RelationshipStatus.Divorced:
                        return "Divorced";

                    case Connector.RelationshipStatus.Engaged:
                        return "Engaged";

                    case Connector.RelationshipStatus.InARelationship:
                        return "In A Relationship";

                    case Connector.RelationshipStatus.ItsComplicated:
                        return "It's Complicated";

                    case Connector.RelationshipStatus.Married:
                        return "Married";

                    case Connector.RelationshipStatus.OpenRelationship:
                        return "Open Relationship";

                    case Connector.RelationshipStatus.Separated:
                        return "Separated";

                    case Connector.RelationshipStatus.Single:
                        return "Single";

                    case Connector.RelationshipStatus.Widowed:
                        return "Widowed";
                }

            return "Not Specified";
        }

        /// <summary>
        /// Reverses GetRelationshipStatusString; the checks compare against the spaced display
        /// text, so the enum names themselves, such as "InARelationship", do not parse and return
        /// null.
        /// </summary>
        public static RelationshipStatus? GetRelationshipStatusObject( string relationships )
        {
            if( relationships == "Divorced" )
                return Connector.RelationshipStatus.Divorced;

            if( relationships == "Engaged" )
                return Connector.RelationshipStatus.Engaged;

            if( relationships == "In A Relationship" )
                return Connector.RelationshipStatus.InARelationship;

            if( relationships == "It's Complicated" )
                return Connector.RelationshipStatus.ItsComplicated;

            if( relationships == "Married" )
                return Connector.RelationshipStatus.Married;

            if( relationships == "Open Relationship" )
                return Connector.RelationshipStatus.OpenRelationship;

            if( relationships == "Separated" )
                return Connector.RelationshipStatus.Separated;

            if( relationships == "Single" )
                return Connector.RelationshipStatus.Single;

            if( relationships == "Widowed" )
                return Connector.RelationshipStatus.Widowed;

            // Reached for null, "Not Specified" or any unknown text; callers get null, the same
            // value that marks an unset status in the profile.
            return null;
        }
    }
#pragma warning restore
}
