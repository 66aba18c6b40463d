/*
 * Computes a logistic-regression probability: an intercept plus weighted features, passed through
 * the sigmoid.
 */
using System;
using System.Collections.Generic;

namespace signalViewer.MathUtils
{
    public class LogisticRegression
    {
        public float[] modelCoefficients;

        public LogisticRegression(float[] coeffs)
        {
            // Cloned so later changes to the caller's array don't alter the model.
            this.modelCoefficients = (float[])coeffs.Clone();
        }

        public float predict(float[] features)
        {
            // Coefficient 0 is the intercept, so three features need four coefficients; otherwise
            // NaN.
            if (features.Length != this.modelCoefficients.Length - 1)
            {
                return float.NaN;
            }

            List<float> X = new List<float>();
            X.Add(1);
            X.AddRange(features);

            float z = 0;
            for (int i = 0; i < X.Count; i++)
            {
                z += X[i] * modelCoefficients[i];
            }

            return (float)(1d / (1 + Math.Exp(-z)));
        }

    }
}
