/*
 * Combines two numeric parameters with one arithmetic operator and stores the result as a new
 * parameter, then hands the dictionary to the base parser. The operands are parsed from their
 * string values and are removed unless asked to keep them.
 */
using UnityEngine;
using System.Collections.Generic;

public class AnalyticsEventMathParser : AbstractAnalyticsEventParser {
	private string		_parameterName;
	private string		_leftOperandParameterKey;
	private string		_rightOperandParameterKey;
	private Operator	_operator;
	private bool		_keepOriginalOperands;

	public AnalyticsEventMathParser(string parameterName, string leftOperandParameterKey, string rightOperandParameterKey, Operator operatorIn = Operator.ADD, bool keepOriginalOperands = false) {
		_parameterName = parameterName;
		_leftOperandParameterKey = leftOperandParameterKey;
		_rightOperandParameterKey = rightOperandParameterKey;
		_operator = operatorIn;
		_keepOriginalOperands = keepOriginalOperands;
	}

	public override Dictionary<string, string> ParseParameters(BaseEvent evt, Dictionary<string, string> parameters) {
		// If either operand is missing, no result is written and the parameters pass on unchanged.
		if (parameters.ContainsKey(_leftOperandParameterKey) && parameters.ContainsKey(_rightOperandParameterKey)) {
			float result = 0;
			float leftOperand = System.Convert.ToSingle(parameters[_leftOperandParameterKey]);
			float rightOperand = System.Convert.ToSingle(parameters[_rightOperandParameterKey]);

			switch (_operator) {
				case Operator.ADD:
					result = leftOperand + rightOperand;
					break;
				case Operator.SUBTRACT:
					result = leftOperand - rightOperand;
					break;
				case Operator.DIVIDE:
					// Division by zero leaves result at 0 rather than producing infinity; operands
					// "6" and "0" give "0".
					if (rightOperand != 0) {
						result = leftOperand / rightOperand;
					}
					break;
				case Operator.MULTIPLY:
					result = leftOperand * rightOperand;
					break;
			}

			// Removal happens before the write, so if the output name equals an operand key, the
			// result still survives.
			if (!_keepOriginalOperands) {
				parameters.Remove(_leftOperandParameterKey);
				parameters.Remove(_rightOperandParameterKey);
			}

			parameters[_parameterName] = result.ToString();
		}

		return base.ParseParameters(evt, parameters);
	}
}
