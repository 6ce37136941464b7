/*
 * Maps each CRM lookup enum member to its table name through the StringValue attribute, read back
 * by reflection in GetStringValue.
 */
using System;
using BrileVo.Common.Attributes;

namespace BrileVo.Common
{
    public static class Enums
    {
        /// <summary>The CRM lookups, named as sp_get_crm_tables returns them and sp_set_crm_tables takes them.</summary>
        public enum NameTablesCRM
        {
            [StringValue("TicketTypes")] CRM_TICKET_TYPES,
            [StringValue("TicketTitles")] CRM_TICKET_TITLES,
            [StringValue("TicketPriorities")] CRM_TICKET_PRIORITIES,
            [StringValue("TicketStatuses")] CRM_TICKET_STATUSES,
            [StringValue("TicketConservationTitles")] CRM_TICKET_CONSERVATION_TITLES,
            [StringValue("TicketChannelReceive")] CRM_TICKET_CHANNEL_RECEIVE,
            [StringValue("UsersCRM")] CRM_USERS_CRM
        }

        /// <summary>
        /// Looks up the enum field named by value.ToString() and returns its first StringValue. For
        /// CRM_TICKET_STATUSES this gives "TicketStatuses". A member without the attribute leaves
        /// attrs empty, and indexing it throws.
        /// </summary>
        public static String GetStringValue(Enum value)
        {
            Object[] attrs = value.GetType().GetField(value.ToString()).GetCustomAttributes(typeof(StringValueAttribute), false);
            return ((StringValueAttribute)attrs[0]).Value;
        }
    }
}
