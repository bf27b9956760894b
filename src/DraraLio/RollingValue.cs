/*
 * Moves a displayed number toward a target in steps sized by how far away the target is. SetFrom
 * jumps both values to one number, and Rolling sets a new target. Each UpdateRolling call moves
 * the displayed value one step, using GetRollingValue and the rule table given at construction.
 */
using System;

namespace DraraLio
{
    class RollingValue
    {
        private double m_from;
        private double m_to;
        /// <summary>
        /// Rows of [distance limit, step], and each row needs at least two entries.
        /// </summary>
        private double[][] m_rule;

        public RollingValue(double[][] rule)
        {
            m_rule = rule;
            m_from = m_to = 0;
        }

        //通过滚动规则和起始值与目标值获取中间滚动值
        public static double GetRollingValue(double from , double to , double[][] rule)
        {
            // A null or empty rule, or no distance left, returns the target at once.
            if(rule == null || rule.Length == 0 || from == to)
            {
                return to;
            }
            
            double delta = to - from;
            double deltaValue = Math.Abs(delta);
            bool beAdd = delta > 0;
            
            if(beAdd)
            {
                // Rows are checked in order, and the first whose limit is at least the remaining
                // distance picks the step. When limits rise row by row, each distance falls in the
                // smallest band that covers it.
                for(int i = 0; i < rule.Length; ++ i)
                {
                    double[] curRule = rule[i];
                    double insideValue = curRule[0];
                    double addValue = curRule[1];
                    
                    // Example with rule {{10, 1}, {100, 5}}: from 0 to 50, distance 50 passes the
                    // first row and matches the second, giving 5. From 0 to 8, the first row
                    // matches, giving 1.
                    if(deltaValue <= insideValue)
                    {
                        double newFrom = from + addValue;
                        
                        // The clamp makes a step larger than the remaining distance land on the
                        // target instead of passing it.
                        if(newFrom > to)
                        {
                            newFrom = to;
                        }
                        
                        return newFrom;
                    }
                }
            }
            else
            {
                for(int i = 0; i < rule.Length; ++ i)
                {
                    double[] curRule = rule[i];
                    double insideValue = curRule[0];
                    double addValue = curRule[1];
                    
                    if(deltaValue <= insideValue)
                    {
                        double newFrom = from - addValue;
                        
                        if(newFrom < to)
                        {
                            newFrom = to;
                        }
                        
                        return newFrom;
                    }
                }
            }
            
            // A distance beyond every row's limit jumps straight to the target; with the rule
            // above, 0 to 500 returns 500.
            return to;
        }

        public void SetFrom(double from)
        {
            m_from = from;
            // With both ends equal, UpdateRolling leaves the value in place until Rolling sets a
            // new target.
            m_to = m_from;
        }

        public void Rolling(double dest)
        {
            m_to = dest;
        }

        public void UpdateRolling()
        {
            m_from = GetRollingValue(m_from, m_to, m_rule);
        }

        public double viewValue
        {
            get
            {
                return m_from;
            }
        }

        public double destValue
        {
            get
            {
                return m_to;
            }
        }
    }
}
