/*
 * Converts an array of seven "1"/"0" flags, Monday first, into a comma-separated list of Dutch day
 * abbreviations, and back again. Convert reads positions 0 to 6, so a shorter array throws.
 * ConvertBack rebuilds the array by searching the label text for each abbreviation.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Xamarin.Forms;

namespace PelmeRex.PCL.Converters
{
    public class SelectedDaysConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, Object parameter, CultureInfo culture)
        {
            if (value == null)
            {
                return "";
            }

            string days = string.Empty;
            // Only the exact string "1" marks a day; any other entry leaves that day out.
            string[] selectedDays = (string[]) value;

            if (selectedDays[0] == "1")
            {
                days += "Ma, ";
            }

            if (selectedDays[1] == "1")
            {
                days += "Di, ";
            }

            if (selectedDays[2] == "1")
            {
                days += "Wo, ";
            }

            if (selectedDays[3] == "1")
            {
                days += "Do, ";
            }

            if (selectedDays[4] == "1")
            {
                days += "Vr, ";
            }

            if (selectedDays[5] == "1")
            {
                days += "Za, ";
            }

            if (selectedDays[6] == "1")
            {
                days += "Zo, ";
            }

            if (days.Length > 0)
            {
                // Drops the trailing ", " after the last day. For example, flags 1,0,1,0,0,0,0
                // build "Ma, Wo, " and return "Ma, Wo". With no day set, the text stays empty.
                days = days.Remove(days.Length - 2, 2);
            }

            return days;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Each abbreviation is found by substring search, so the order in the text does not
            // matter: "Wo, Ma" gives 1,0,1,0,0,0,0. A null value throws on ToString.
            List<string> list = new List<string>
            {
                value.ToString().Contains("Ma") ? "1" : "0",
                value.ToString().Contains("Di") ? "1" : "0",
                value.ToString().Contains("Wo") ? "1" : "0",
                value.ToString().Contains("Do") ? "1" : "0",
                value.ToString().Contains("Vr") ? "1" : "0",
                value.ToString().Contains("Za") ? "1" : "0",
                value.ToString().Contains("Zo") ? "1" : "0"
            };

            // Returns a string array, the same shape that Convert accepts.
            return list.ToArray();
        }
    }
}
