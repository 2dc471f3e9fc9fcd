/*
 * Provides an int var whose initial value defaults to zero.
 */
using UnityEngine;

public class VarDataInt : VarData<int> {
    public VarDataInt (string varNameIn, int initialValueIn = 0) : base(varNameIn, initialValueIn) {
    }
}
