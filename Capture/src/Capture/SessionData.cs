/*
 * Plain data holders for a capture session: who took it, in which speciality and sub-speciality,
 * and the lists of allowed users and specialities to choose from.
 */
using System.Collections.Generic;

namespace Capture
{
    public class SessionInfo
    {
        public string FirstName { get; set; }
        public string SecondName { get; set; }
        public string Speciality { get; set; }
        public string SubSpeciality { get; set; }
        public string SessionNumber { get; set; }
        public string Date { get; set; }
    }

    /// <summary>
    /// The constructor creates both lists empty, so callers can add to them without null checks.
    /// </summary>
    public class SessionOptions
    {
        public List<Speciality> SpecialitiesList;
        public List<User> ValidUsersList;

        public SessionOptions()
        {
            SpecialitiesList = new List<Speciality>();
            ValidUsersList = new List<User>();
        }
    }

    public class User
    {
        public string FirstName;
        public string SecondName;

        public User()
        {

        }
    }

    public class Speciality
    {
        public string SpecialityName;
        public List<string> SubSpecialitiesList;
        public Speciality()
        {
            SubSpecialitiesList = new List<string>();
        }
    }

}
