/*
 * Holds one string identifier, set through the property or the constructor.
 */
using System;

namespace CallRulesTestClass
{
    public class TestClass
    {
        private string id;
        public string ID { get => id; set => id = value; }

        public TestClass() { }

        /// <summary>
        /// Assigns via the ID setter; null is stored unchanged.
        /// </summary>
        public TestClass(String myID) => this.ID = myID;

    }

}
