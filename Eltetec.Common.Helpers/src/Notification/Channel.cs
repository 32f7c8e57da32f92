/*
 * Describes a notification channel whose Id is the name with spaces removed and lowercased, e.g.
 * "News Alerts" gives "newsalerts"; a null name throws. Importance reuses LocalNotification's
 * priority enum.
 */
namespace Eltetec.Common.Helpers.Notification
{
    public class Channel
    {
        
        public string Name { get; set; }
        public string Description { get; set; }
        public LocalNotification.NotificationPriority Importance { get; set; }
        public string Id { get; set; }
        
        public Channel(string name, string description)
        {
            Id = name.Replace(" ", string.Empty).ToLower();
            Name = name;
            Description = description;
        }
        
    }
}
