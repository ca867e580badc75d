/*
 * A named clinical data record that adds only an empty constructor and one that sets Id and Name.
 */
namespace veldania.med.mdo {

    public class DefaultClinicalData : AbstractClinicalNamedData {

        public DefaultClinicalData()
        {
        }
    
        public DefaultClinicalData(string id, string name)
        {
            Id = id;
            Name = name;
        }

    }

}
