/*
 * Amount of energy tagged with an EnergyType. Every write to Value rounds to six decimal places,
 * so repeated additions and subtractions stay on exact steps. Arithmetic returns new values, and
 * all comparison operators look only at Value, ignoring the type.
 */
using System;
using Microsoft.Xna.Framework;

namespace Light.Logic
{
    public struct Energy
    {
        double _value;

        public EnergyType EnergyType;

        public double Value
        {
            get
            {
                return _value;
            }
            set
            {
                // Example: 0.1 + 0.2 stores 0.3 rather than 0.30000000000000004; Math.Round here
                // rounds midpoints to even.
                this._value = System.Math.Round(value, 6);
            }
        }

        /// <summary>
        /// this() clears the fields so the struct is fully assigned before the Value setter runs.
        /// </summary>
        public Energy(double value, EnergyType energyType)
            : this()
        {
            this.Value = value;
            this.EnergyType = energyType;
        }

        public Energy(double value)
            : this()
        {
            this.Value = value;
            // Energy created without a type is Orange.
            this.EnergyType = EnergyType.Orange;
        }


        /// <summary>
        /// Builds a new amount that keeps the given energy's type.
        /// </summary>
        public static Energy SaveType(double value, Energy energy)
        {
            return new Energy(value, energy.EnergyType);
        }

        public static Energy ChangeType(Energy energy, EnergyType energyType)
        {
            // Changes the parameter copy, since structs pass by value; the caller's original is
            // untouched and the changed copy is returned.
            energy.EnergyType = energyType;

            return energy;
        }


        #region [Конвертовать]

        public static explicit operator int(Energy energy)
        {
            // Truncates toward zero, e.g. 3.9 becomes 3.
            return (int)energy.Value;
        }

        public static explicit operator float(Energy energy)
        {
            return (float)energy.Value;
        }

        public static explicit operator double(Energy energy)
        {
            return energy.Value;
        }

        #endregion
        #region [Математика]
        /// <summary>
        /// Products and ratios of two energies are plain doubles; Receiver uses the ratio as its
        /// fill volume.
        /// </summary>
        public static double operator *(Energy e1, Energy e2)
        {
            return e1.Value * e2.Value;
        }

        public static Energy operator *(Energy e1, double value)
        {
            return new Energy(e1.Value * value, e1.EnergyType);
        }

        public static double operator /(Energy e1, Energy e2)
        {
            return e1.Value / e2.Value;
        }

        public static Energy operator /(Energy e1, double value)
        {
            return new Energy(e1.Value / value, e1.EnergyType);
        }
        public static Energy operator /(Energy e1, int value)
        {
            return new Energy(e1.Value / value, e1.EnergyType);
        }

        public static double operator %(Energy e1, Energy e2)
        {
            return e1.Value % e2.Value;
        }

        public static double operator %(Energy e1, int value)
        {
            // Remainder by an integer, used to detect multiples of 5, e.g. 15 % 5 is 0.
            return e1.Value % value;
        }

        public static Energy operator -(Energy e1, Energy e2)
        {
            // Subtraction keeps the left operand's type.
            return new Energy(e1.Value - e2.Value, e1.EnergyType);
        }

        public static Energy operator +(Energy e1, Energy e2)
        {
            // Unlike subtraction, adding two energies keeps the right operand's type, so a + b
            // takes b's type.
            return new Energy(e1.Value + e2.Value, e2.EnergyType);
        }
        public static Energy operator +(Energy e1, double value)
        {
            return new Energy(e1.Value + value, e1.EnergyType);
        }
        public static Energy operator -(Energy e1, double value)
        {
            return new Energy(e1.Value - value, e1.EnergyType);
        }
        #endregion
        #region [Равенство, неравенство]

        public static bool operator ==(Energy e1, Energy e2)
        {
            // Equality ignores EnergyType: equal amounts of different types compare equal.
            return e1.Value == e2.Value;
        }

        public static bool operator !=(Energy e1, Energy e2)
        {
            return !(e1.Value == e2.Value);
        }

        public static bool operator !=(Energy e1, double value)
        {
            return !(e1.Value == value);
        }

        public static bool operator ==(Energy e1, double value)
        {
            return e1.Value == value;
        }

        public static bool operator >(Energy e1, Energy e2)
        {
            return e1.Value > e2.Value;
        }

        public static bool operator >(Energy e1, double value)
        {
            return e1.Value > value;
        }


        public static bool operator >=(Energy e1, Energy e2)
        {
            return e1.Value >= e2.Value;
        }

        public static bool operator >=(Energy e1, double value)
        {
            return e1.Value >= value;
        }

        public static bool operator <(Energy e1, Energy e2)
        {
            return e1.Value < e2.Value;
        }

        public static bool operator <(Energy e1, double value)
        {
            return e1.Value < value;
        }

        public static bool operator <=(Energy e1, Energy e2)
        {
            return e1.Value <= e2.Value;
        }

        public static bool operator <=(Energy e1, double value)
        {
            return e1.Value <= value;
        }

        #endregion

        public override string ToString()
        {
            // Formats as value;type, e.g. 2.5;Orange.
            return this.Value.ToString() + ";" + this.EnergyType.ToString();
        }
    }
}
