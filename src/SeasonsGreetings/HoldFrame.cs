/*
 * A frame handle built from an int id that offers Show, Play, PlayExit and Stop. Its members hold
 * no state.
 */
using UnityEngine;

namespace SeasonsGreetings {
    
    public class HoldFrame {

        public HoldFrame(int id) { 
            
            
        }

        public void Show(bool beShow) { 
            
        }

        public void Play() { 
            
        }

        public void PlayExit() { 
            
        }

        public void Stop() { 
            
        }
    }
}
