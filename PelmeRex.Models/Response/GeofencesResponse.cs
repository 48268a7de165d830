/*
 * Reply holding the list of geofences, each a GeofenceModel.
 */
using System.Collections.Generic;
using PelmeRex.Models.Models;

namespace PelmeRex.Models.Response
{
    public class GeofencesResponse
    {
        public List<GeofenceModel> Geofences { get; set; }
    }
}
