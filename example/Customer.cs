/*
 * Name-and-city record whose text form is the name followed by the city in parentheses.
 */
namespace Example
{
    public class Customer
    {
        public string Name { get; set; }

        public string City { get; set; }

        public override string ToString()
        {
            return Name + " (" + City + ")";
        }
    }
}
